# Stand-in: environment file of solution SOL1's main runtime (the console sources it before each
# command it runs in the runtime folder and edits it with "Edit env"). Template: appdata.sh fills
# in the admin home and this machine's name. The SQL Server variables name the tools folder of
# solution.xml (runtime.odbc.dbhome, the stand-in tools in SOL1/mssql-tools) and the database SOL1
# on this machine.
ADXDIR=@ADMINHOME@/SOL1/runtime
DBTYP=SQLSERVER
PATH=$ADXDIR/bin:$ADXDIR/ebin:$PATH
export ADXDIR DBTYP PATH
DATASOURCE=SOL1
SQLS7_SID=SOL1
SQLS7_OSQL=@ADMINHOME@/SOL1/mssql-tools
SQLS7_SQLCMD=@ADMINHOME@/SOL1/mssql-tools
CONNECTSTR=@HOSTNAME@#SOL1
export DATASOURCE SQLS7_SQLCMD SQLS7_SID CONNECTSTR
EXE_OSQL="@ADMINHOME@/SOL1/mssql-tools/bin/osql"
EXE_SQLCMD="@ADMINHOME@/SOL1/mssql-tools/bin/sqlcmd"
DB_NAME=@HOSTNAME@
DB_NAM=@HOSTNAME@
export DB_NAME DB_NAM EXE_SQLCMD
REP_DAT=@ADMINHOME@/SOL1/database/data
