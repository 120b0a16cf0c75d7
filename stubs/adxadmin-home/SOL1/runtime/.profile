# Stand-in: environment file of solution SOL1's main runtime (the console sources it before each
# command it runs in the runtime folder and edits it with "Edit env"). Template: appdata.sh fills
# in the admin home.
ADXDIR=@ADMINHOME@/SOL1/runtime
DBTYP=SQLSERVER
PATH=$ADXDIR/bin:$ADXDIR/ebin:$PATH
export ADXDIR DBTYP PATH
