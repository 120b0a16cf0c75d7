<?xml version="1.0" encoding="utf-8"?>
<!-- Template of the database configurator (DatabaseConfigurator.GenerateFiles) for a SQL Server
     database on UNIX: create_db.sql, which create_db.sh runs with sqlcmd. It creates the database,
     its data file in the data folder and its log file in the log folder; the names and folders
     come as sqlcmd variables (DBNAME, DATDIR, LOGDIR) from create_db.sh. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:template match="/module">
    <xsl:text>-- Creation of the database of solution </xsl:text><xsl:value-of select="@name"/><xsl:text>
CREATE DATABASE [$(DBNAME)]
  ON PRIMARY (NAME = N'$(DBNAME)_data', FILENAME = N'$(DATDIR)/$(DBNAME)_data.mdf')
  LOG ON (NAME = N'$(DBNAME)_log', FILENAME = N'$(LOGDIR)/$(DBNAME)_log.ldf');
GO
</xsl:text>
  </xsl:template>
</xsl:stylesheet>
