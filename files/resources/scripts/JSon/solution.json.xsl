<?xml version="1.0" encoding="utf-8"?>
<!-- Model of the solution.json that ModuleCtrl.SaveSolutionXmlAndJson writes beside solution.xml
     (X3_PUB/solution.json): the solution's attributes, then one object per module with its
     attributes and every parameter as a string. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>

  <xsl:template match="/solution">
    <xsl:text>{</xsl:text>
    <xsl:apply-templates select="@*"/>
    <xsl:if test="@*"><xsl:text>,</xsl:text></xsl:if>
    <xsl:text>"modules":[</xsl:text>
    <xsl:for-each select="module">
      <xsl:if test="position() &gt; 1"><xsl:text>,</xsl:text></xsl:if>
      <xsl:text>{</xsl:text>
      <xsl:apply-templates select="@*"/>
      <xsl:for-each select="*">
        <xsl:text>,</xsl:text>
        <xsl:call-template name="pair">
          <xsl:with-param name="key" select="name()"/>
          <xsl:with-param name="value" select="string(.)"/>
        </xsl:call-template>
      </xsl:for-each>
      <xsl:text>}</xsl:text>
    </xsl:for-each>
    <xsl:text>]}</xsl:text>
  </xsl:template>

  <xsl:template match="@*">
    <xsl:if test="position() &gt; 1"><xsl:text>,</xsl:text></xsl:if>
    <xsl:call-template name="pair">
      <xsl:with-param name="key" select="name()"/>
      <xsl:with-param name="value" select="string(.)"/>
    </xsl:call-template>
  </xsl:template>

  <xsl:template name="pair">
    <xsl:param name="key"/>
    <xsl:param name="value"/>
    <xsl:text>"</xsl:text><xsl:value-of select="$key"/><xsl:text>":"</xsl:text>
    <xsl:call-template name="escape"><xsl:with-param name="text" select="$value"/></xsl:call-template>
    <xsl:text>"</xsl:text>
  </xsl:template>

  <!-- Backslashes and double quotes are escaped for JSON. -->
  <xsl:template name="escape">
    <xsl:param name="text"/>
    <xsl:choose>
      <xsl:when test="contains($text, '\') or contains($text, '&quot;')">
        <xsl:variable name="before-bs" select="substring-before($text, '\')"/>
        <xsl:variable name="before-q" select="substring-before($text, '&quot;')"/>
        <xsl:choose>
          <xsl:when test="contains($text, '\') and (not(contains($text, '&quot;')) or string-length($before-bs) &lt; string-length($before-q))">
            <xsl:value-of select="$before-bs"/><xsl:text>\\</xsl:text>
            <xsl:call-template name="escape"><xsl:with-param name="text" select="substring-after($text, '\')"/></xsl:call-template>
          </xsl:when>
          <xsl:otherwise>
            <xsl:value-of select="$before-q"/><xsl:text>\"</xsl:text>
            <xsl:call-template name="escape"><xsl:with-param name="text" select="substring-after($text, '&quot;')"/></xsl:call-template>
          </xsl:otherwise>
        </xsl:choose>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
