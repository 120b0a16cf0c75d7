<?xml version="1.0" encoding="utf-8"?>
<!-- Template of the database configurator (DatabaseConfigurator.GenerateFiles) for a SQL Server
     database on UNIX, read from resources/scripts/<version>/SQLSERVER/<database.software.dbver>/UNIX
     and applied to the database component (/module, passwords in clear): create_db.sh, which the
     configurator puts into the script folder (database.lornetro.sqldirscr) and runs there. It runs
     create_db.sql with SQL Server's sqlcmd from the client tools folder of the component
     (database.software.sqlodbctools, or else database.software.dbhome), the values as sqlcmd
     variables, and writes sqlcmd's output into create_db.log in the trace folder
     (database.lornetro.dbdirtra), where the configurator reads it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:template match="/module">
    <xsl:variable name="tools">
      <xsl:choose>
        <xsl:when test="normalize-space(database.software.sqlodbctools) != ''"><xsl:value-of select="normalize-space(database.software.sqlodbctools)"/></xsl:when>
        <xsl:otherwise><xsl:value-of select="normalize-space(database.software.dbhome)"/></xsl:otherwise>
      </xsl:choose>
    </xsl:variable>
    <xsl:variable name="login">
      <xsl:choose>
        <xsl:when test="normalize-space(database.software.sqlinternallogin) != ''"><xsl:value-of select="normalize-space(database.software.sqlinternallogin)"/></xsl:when>
        <xsl:otherwise>sa</xsl:otherwise>
      </xsl:choose>
    </xsl:variable>
    <xsl:text>#!/bin/sh
# Creation of the SQL Server database </xsl:text><xsl:value-of select="database.lornetro.sqlbase"/><xsl:text> of solution </xsl:text><xsl:value-of select="@name"/><xsl:text>
"</xsl:text><xsl:value-of select="$tools"/><xsl:text>/bin/sqlcmd" -b -S "</xsl:text>
    <xsl:value-of select="component.database.servername"/>
    <xsl:if test="normalize-space(database.lornetro.sqlinstance) != '' and normalize-space(database.lornetro.sqlinstance) != 'MSSQLSERVER'">\<xsl:value-of select="normalize-space(database.lornetro.sqlinstance)"/></xsl:if>
    <xsl:text>" -U "</xsl:text><xsl:value-of select="$login"/><xsl:text>" -P '</xsl:text><xsl:value-of select="database.software.sqlinternalpwd"/><xsl:text>' \
  -v DBNAME="</xsl:text><xsl:value-of select="database.lornetro.sqlbase"/><xsl:text>" -v DATDIR="</xsl:text><xsl:value-of select="database.lornetro.sqldirdat"/><xsl:text>" -v LOGDIR="</xsl:text><xsl:value-of select="database.lornetro.sqldirlog"/><xsl:text>" \
  -i "</xsl:text><xsl:value-of select="database.lornetro.sqldirscr"/><xsl:text>/create_db.sql" -o "</xsl:text><xsl:value-of select="database.lornetro.dbdirtra"/><xsl:text>/create_db.log"
</xsl:text>
  </xsl:template>
</xsl:stylesheet>
