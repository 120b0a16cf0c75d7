/*
 * Builds shell command lines that run SQL through sqlplus for Oracle or sqlcmd for SQL Server on
 * the machine reached through an ISadFsq client, and reads their text output. The public
 * ExecuteQuery overloads pick a branch from the solution's database type. Each branch loads the
 * runtime's environment script, appends the client tool call with credentials from SolutionHelper,
 * and throws after showing a masked command when the run fails or the output reports a failed
 * login. GetSchemaId and the two GenerateDropQueries methods build lookup queries and generator
 * queries, which are selects whose result rows are drop, alter or delete statements. GenerateFile
 * runs generator queries, comments out the lines that are not SQL, and stores the resulting script
 * locally and at a remote path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;

using BeldeLix.Console.Resources.Configuration;


namespace BeldeLix.Console.Solution
{
    /// <summary>
    /// Stateless static helper: callers pass the client and SolutionHelper on every call, and the
    /// only client state it changes is LogCommandDebug, which it turns off while each command runs.
    /// </summary>
    class SqlHelper
    {
        /// <summary>
        /// Runs a SQL script file that is already on the remote side. The type check is an exact,
        /// case-sensitive match on ORACLE, so any other value, including lowercase oracle, takes
        /// the SQL Server branch.
        /// </summary>
        public static string ExecuteQuery(ISadFsq sadClient, string filenameSQL, SolutionHelper solutionHelper)
        {
            if (solutionHelper.AdxSolution.ComponentDatabase.Type == "ORACLE")
            {
                return ExecuteQueryOrSQLFileOracle(sadClient, solutionHelper, null, filenameSQL);
            }
            return ExecuteQueryOrSQLFileSQLServer(sadClient, solutionHelper, null, filenameSQL);
        }

        /// <summary>
        /// Runs queries held in memory, with the same dispatch rule as the file overload. A null or
        /// empty list reaches the file branch of the private methods with a null file name.
        /// </summary>
        public static string ExecuteQuery(ISadFsq sadClient, SolutionHelper solutionHelper, List<string> sqlQueryToRun)
        {
            if (solutionHelper.AdxSolution.ComponentDatabase.Type == "ORACLE")
            {
                return ExecuteQueryOrSQLFileOracle(sadClient, solutionHelper, sqlQueryToRun, null);
            }

            return ExecuteQueryOrSQLFileSQLServer(sadClient, solutionHelper, sqlQueryToRun, null);
        }



        private static string ExecuteQueryOrSQLFileOracle(ISadFsq sadClient, SolutionHelper solutionHelper, List<string> sqlQueriesToRun, string remoteSqlFile)
        {
            // The selected runtime's configured path comes first; when no runtime is selected or
            // it has no value, the solution's default main runtime path is used.
            string path = solutionHelper.SelectedRuntime?.GetStringValue("component.runtime.path") ?? solutionHelper.AdxSolution.DefaultMainRuntimeComponent.Path;

            // On Windows, Call runs env.bat inside the same cmd session and on Unix the .profile
            // is dot-sourced, so the tool calls that follow see the environment they set.
            string envCommons = "Call " + path + "\\bin\\env.bat" + sadClient.PfBreakRow;
            if (sadClient.Platform == ConfigCST.CST_UNIX)
            {
                envCommons = ". " + path + @"/.profile" + sadClient.PfBreakRow;
            }

            StringBuilder cmd = new StringBuilder();
            cmd.Append(envCommons);
            if (sqlQueriesToRun?.Count > 0)
            {
                if (sadClient.Platform == ConfigCST.CST_UNIX)
                {
                    foreach (string cmdQuery in sqlQueriesToRun)
                    {
                        // Each query gets its own sqlplus session, silent (-S) with a single logon
                        // attempt (-L). The query is escaped for a double-quoted shell string and
                        // a semicolon is appended, so select 1 from dual is piped in as select 1
                        // from dual;.
                        cmd.Append("echo \"" + EscapeShellDoubleQuoted(cmdQuery.ToString()) + ";\" |  sqlplus -S -L " + solutionHelper.GetOracleSystemLogin() + "/" + solutionHelper.GetOracleSystemPwd() + " " + sadClient.PfBreakRow);
                    }
                }
                else
                {
                    // On Windows all queries are joined with no separator into a single echo, so
                    // each list entry must supply its own spacing and terminators; %EXE_SQL% is
                    // expanded by the shell from its environment.
                    cmd.Append("echo " + string.Join("", sqlQueriesToRun) + " \\; |  %EXE_SQL% -S -L " + solutionHelper.GetOracleSystemLogin() + "/" + solutionHelper.GetOracleSystemPwd() + " " + sadClient.PfBreakRow);
                }
            }
            else
            {
                // File mode: sqlplus runs the remote script through @, so the script itself
                // decides when the session ends.
                cmd.Append(("sqlplus -L " + solutionHelper.GetOracleSystemLogin() + "/" + solutionHelper.GetOracleSystemPwd() + "  @" + remoteSqlFile + " " + sadClient.PfBreakRow));
            }
            // Logging is turned off while the command runs because the command text contains the
            // password, and it is turned back on afterwards.
            sadClient.LogCommandDebug = false;
            string response = sadClient.RunCmd(cmd.ToString(), out string strFromStandardOutput, out string strFromErrorOutput);
            sadClient.LogCommandDebug = true;
            // A non-OK response or any text on standard error counts as failure. The command shown
            // to the user has the internal login and the system password replaced by <hidden>, and
            // the exception carries the raw response.
            if (response != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strFromErrorOutput))
            {
                PromptHelper.ShowPromptError("Error while executing command: " + HideSecret(cmd.ToString().Replace(solutionHelper.GetOracleInternalLogin(), "<hidden>"), solutionHelper.GetOracleSystemPwd()));
                throw new Exception(response);
            }
            else if (strFromStandardOutput?.IndexOf("login failed", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                // A failed logon can appear on standard output while the response is still OK, so
                // the output is searched case-insensitively for login failed.
                PromptHelper.ShowPromptError("Error while executing command: " + HideSecret(cmd.ToString().Replace(solutionHelper.GetOracleInternalLogin(), "<hidden>"), solutionHelper.GetOracleSystemPwd()));
                throw new Exception(strFromStandardOutput);
            }
            return strFromStandardOutput;
        }

        /// <summary>
        /// Replaces every occurrence of secret with &lt;hidden&gt;. A null or empty secret returns
        /// the text unchanged, because String.Replace does not accept an empty old value.
        /// </summary>
        private static string HideSecret(string text, string secret)
        {
            return string.IsNullOrEmpty(secret) ? text : text.Replace(secret, "<hidden>");
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL string literal, e.g. ab'c becomes ab''c; null
        /// stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Escapes backslash first and then double quote, dollar and backtick, so the value can sit
        /// inside a POSIX double-quoted string without being expanded. Backslash has to go first,
        /// otherwise the backslashes added for the other characters would be doubled again.
        /// Example: a$b"c becomes a\$b\"c.
        /// </summary>
        private static string EscapeShellDoubleQuoted(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("$", "\\$").Replace("`", "\\`");
        }

        /// <summary>
        /// Builds a sqlcmd call with SQL authentication against the configured instance and the
        /// database named by database.lornetro.sqlbase; queries are passed with -Q and a file with
        /// -i.
        /// </summary>
        private static string ExecuteQueryOrSQLFileSQLServer(ISadFsq sadClient, SolutionHelper solutionHelper, List<string> sqlQueryToRun, string remoteSqlFile)
        {
            string path = solutionHelper.SelectedRuntime?.GetStringValue("component.runtime.path") ?? solutionHelper.AdxSolution.DefaultMainRuntimeComponent.Path;
            string envCommons = "Call " + path + "\\bin\\env.bat" + sadClient.PfBreakRow;
            if (sadClient.Platform == ConfigCST.CST_UNIX)
            {
                envCommons = ". " + path + @"/.profile" + sadClient.PfBreakRow;
            }

            StringBuilder cmd = new StringBuilder();
            cmd.Append(envCommons);
            // The sqlcmd path and the password are quoted so that spaces in them do not split the
            // arguments.
            cmd.Append("\"" + solutionHelper.GetSqlCmdPath() + "\"  -S " + solutionHelper.GetSqlInstanceString() + " ");
            cmd.Append(" -d " + solutionHelper.AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase") + " -U " + solutionHelper.GetSqlServerLogin() + " -P \"" + solutionHelper.GetSqlServerPassword() + "\"");
            if (sqlQueryToRun?.Count > 0)
            {
                // All queries are joined into one -Q batch with no separator, so each one needs
                // its own terminator, as the queries from GenerateDropQueriesSqlServer have with
                // '; '. -h-1 removes column headers, so the output holds only the selected values.
                string sqlQuery = string.Join("", sqlQueryToRun);
                if (sadClient.Platform == ConfigCST.CST_UNIX)
                {
                    // Only Unix needs shell escaping here; on Windows the text goes between the
                    // quotes unchanged.
                    sqlQuery = EscapeShellDoubleQuoted(sqlQuery);
                }
                cmd.Append(" -h-1 -Q \"" + sqlQuery + "\" " + sadClient.PfBreakRow);

            }
            else
            {
                cmd.Append(" -i \"" + remoteSqlFile + "\" " + sadClient.PfBreakRow);
            }
            sadClient.LogCommandDebug = false;
            string response = sadClient.RunCmd(cmd.ToString(), out string strFromStandardOutput, out string strFromErrorOutput);
            sadClient.LogCommandDebug = true;
            if (response != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strFromErrorOutput))
            {
                // Unlike the Oracle branch, only the password is masked, and the text from
                // standard error is appended to the message.
                PromptHelper.ShowPromptError("Error while executing command: " + cmd.ToString().Replace((solutionHelper.GetSqlServerPassword()), "<hidden>") + ". Error : " + strFromErrorOutput);
                throw new Exception(response);
            }
            else if (strFromStandardOutput?.IndexOf("login failed", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                PromptHelper.ShowPromptError("Error while executing command: " + cmd.ToString().Replace(solutionHelper.GetSqlServerPassword(), "<hidden>"));
                throw new Exception(strFromStandardOutput);
            }
            return strFromStandardOutput;
        }
        /// <summary>
        /// Execute command to retrieve schema_id using execute command.
        /// </summary>
        public static int GetSchemaId(String folderToDelete, ISadFsq sadClient, SolutionHelper solutionHelper)
        {
            String query = null;
            // The type is uppercased only for this switch. Any type outside these three cases
            // leaves query null.
            switch (solutionHelper.AdxSolution.ComponentDatabase.Type?.ToUpper())
            {
                case "ORACLE":
                    // Oracle users are looked up by name in all_users, returning user_id and
                    // username.
                    query = @"select user_id, username from sys.all_users where username='" + EscapeSqlLiteral(folderToDelete) + "'";
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    query = "select schema_id, name, principal_id from sys.schemas where name='" + EscapeSqlLiteral(folderToDelete) + "';";
                    break;
            }
            List<String> queryList = new List<string> { query };
            string strFromStandardOutput = ExecuteQuery(sadClient, solutionHelper, queryList);
            String schema_id = null;
            String login = null;
            if (solutionHelper.AdxSolution.ComponentDatabase.Type == "ORACLE")
            {
                // sqlplus output has a header row, a dashed underline and blank lines, and these
                // are skipped. The first remaining trimmed line, taken whole, becomes schema_id;
                // login is only taken from a later line, after schema_id is set.
                using (StringReader reader = new StringReader(strFromStandardOutput))
                {
                    String line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.Length > 0
                            && line.IndexOf("USER_ID", StringComparison.CurrentCultureIgnoreCase) < 0
                            && line.IndexOf("---", StringComparison.CurrentCultureIgnoreCase) < 0
                            && line.IndexOf("USERNAME", StringComparison.CurrentCultureIgnoreCase) < 0)
                        {
                            if (login == null && !string.IsNullOrEmpty(schema_id))
                            {
                                login = line;
                            }
                            if (schema_id == null)
                            {
                                schema_id = line;
                            }
                        }
                    }
                }

            }
            else
            {
                using (StringReader reader = new StringReader(strFromStandardOutput))
                {
                    String line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // The match against folderToDelete is case-sensitive. If no line matches,
                        // the loop ends with line null and both values stay null.
                        if (line?.IndexOf(folderToDelete) >= 0)
                        {
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(line))
                    {
                        // The matching row is split on tabs and spaces: the first field is
                        // schema_id and the second is the schema name, e.g. 5 dbo 1 gives
                        // schema_id 5 and name dbo.
                        String[] lineValues = line.Split(new String[] { "\t", " ", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        schema_id = lineValues[0];
                        login = lineValues[1];
                    }
                }

            }
            PromptHelper.ShowPromptDefault("Result: schema_id=" + schema_id + " schema_name=" + login);
            // TryParse leaves schemaId at 0 when schema_id is null or not a number, so 0 stands
            // for not found.
            Int32.TryParse(schema_id, out int schemaId);

            return schemaId;
        }
        /// <summary>
        /// Run the queries, write their output as a SQL script to the local file and put it on the remote server.
        /// </summary>
        /// <returns>True when the script was generated and sent.</returns>
        public static bool GenerateFile(ISadFsq sadClient, SolutionHelper solutionHelper, string localSqlScriptToDeleteSchema, string remoteSqlScriptToDeleteSchema, List<String> queries)
        {
            // success becomes false only when an exception reaches the outer catch; errors are
            // shown to the user and not rethrown.
            bool success = true;
            try
            {


                string result = ExecuteQuery(sadClient, solutionHelper, queries);
                try
                {

                    // The raw output is written first. A failure while writing is only shown, and
                    // execution then goes on to read the same file.
                    using (StreamWriter writer = new StreamWriter(localSqlScriptToDeleteSchema))
                    {
                        writer.Write(result);
                    }
                }
                catch (Exception ex)
                {
                    PromptHelper.ShowPromptError("Error: \n" + ex.Message);
                }
                // Output lines that contain any of these fragments, such as the row-count footers
                // printed by sqlcmd and sqlplus, are prefixed with -- so the script can still be
                // run. A line that matches several fragments gets several prefixes.
                List<String> lCommentLines = new List<string>() { "rows affected)", "rows selected", "no rows selected", "'||" };
                string str = File.ReadAllText(localSqlScriptToDeleteSchema);

                StringBuilder sb = new StringBuilder();
                using (StringReader reader = new StringReader(str))
                {
                    string line = string.Empty;
                    while ((line = reader.ReadLine()) != null)
                    {
                        foreach (string commentLine in lCommentLines)
                        {
                            if (line.IndexOf(commentLine, StringComparison.InvariantCultureIgnoreCase) >= 0)
                            {
                                line = "-- " + line; // Add comment to non SQL lines
                            }
                        }

                        // Lines are rejoined with the client's line break, so the script uses the
                        // remote platform's line ending.
                        sb.Append(line + sadClient.PfBreakRow);
                    }
                }

                // The same commented text is saved locally and then sent to the remote path given
                // by the caller.
                File.WriteAllText(localSqlScriptToDeleteSchema, sb.ToString());

                // Put file to remote.
                sadClient.PutFile(remoteSqlScriptToDeleteSchema, sb.ToString());
            }
            catch (Exception ex)
            {
                PromptHelper.ShowPromptError(ex.Message);
                success = false;
            }



            return success;

        }

        /// <summary>
        /// Returns sixteen generator queries in a fixed order: users, tablespaces taken offline,
        /// tablespaces dropped, roles, then rows in the parent folder's tables. Each query yields a
        /// statement only when the object or row exists, so the generated script lists only what is
        /// present.
        /// </summary>
        public static List<string> GenerateDropQueriesOracle(string schemaName, string userFolder, string idx_tablespaceName, string dat_tablespaceName, string parentFolder)
        {
            if (String.IsNullOrEmpty(parentFolder))
            {
                // An empty parent folder defaults to X3. The value is inserted as a schema prefix
                // without escaping.
                parentFolder = "X3";
            }

            string queryToDropdatUser = "select 'drop user ' || username || ' cascade;' from all_users where username = '" + EscapeSqlLiteral(userFolder) + "'";
            // Related names come from suffixes on userFolder: _REPORT for the report user, and
            // _ADX, _ADX_H, _ADX_R and _ADX_RH for the roles.
            string queryToDropDataUserReport = "select 'drop user ' || username || ' cascade;' from all_users where username = '" + EscapeSqlLiteral(userFolder) + "_REPORT'";

            string queryOflineUserTableSpace = "select 'alter tablespace ' || TABLESPACE_name || ' offline;' from DBA_TABLESPACES where TABLESPACE_name = '" + EscapeSqlLiteral(dat_tablespaceName) + "'";
            string queryOflineUserIndexTableSpace = "select 'alter tablespace ' || TABLESPACE_name || ' offline;' from DBA_TABLESPACES where TABLESPACE_name = '" + EscapeSqlLiteral(idx_tablespaceName) + "'";

            string queryDropUserTableSpace = "select 'drop tablespace ' || TABLESPACE_name || ' including contents and datafiles;' from DBA_TABLESPACES where TABLESPACE_name = '" + EscapeSqlLiteral(dat_tablespaceName) + "'";
            string queryDropUserIndexTableSpace = "select 'drop tablespace ' || TABLESPACE_name || ' including contents and datafiles;' from DBA_TABLESPACES where TABLESPACE_name = '" + EscapeSqlLiteral(idx_tablespaceName) + "'";

            string queryToDropRole = "select 'drop role ' || role || ';' from DBA_ROLES where role = '" + EscapeSqlLiteral(userFolder) + "_ADX'";
            string queryToDropRoleHiddenFields = "select 'drop role ' || role || ';' from DBA_ROLES where role = '" + EscapeSqlLiteral(userFolder) + "_ADX_H'";
            string queryToDropRoleReport = "select 'drop role ' || role || ';' from DBA_ROLES where role = '" + EscapeSqlLiteral(userFolder) + "_ADX_R'";
            string queryToDropRoleReportHiddenFields = "select 'drop role ' || role || ';' from DBA_ROLES where role = '" + EscapeSqlLiteral(userFolder) + "_ADX_RH'";


            // Five tables are matched on dossier_0 and aupdate on afolder_0, all against
            // schemaName rather than userFolder.
            string queryToDeleteSchemaDataInParentFolder = "select 'delete from " + parentFolder + ".abatrqt where dossier_0=' || dossier_0 || ';' from " + parentFolder + ".abatrqt where dossier_0 = '" + EscapeSqlLiteral(schemaName) + "'";
            string queryToDeleteSchemaDataAdosact = "select 'delete from " + parentFolder + ".adosact where dossier_0=' || dossier_0 || ';' from " + parentFolder + ".adosact where dossier_0 = '" + EscapeSqlLiteral(schemaName) + "'";
            string queryToDeleteSchemaDataAdosdim = "select 'delete from " + parentFolder + ".adosdim where dossier_0=' || dossier_0 || ';' from " + parentFolder + ".adosdim where dossier_0 = '" + EscapeSqlLiteral(schemaName) + "'";
            string queryToDeleteSchemaDataAdossol = "select 'delete from " + parentFolder + ".adossol where dossier_0=' || dossier_0 || ';' from " + parentFolder + ".adossol where dossier_0 = '" + EscapeSqlLiteral(schemaName) + "'";
            string queryToDeleteSchemaDataAdossier = "select 'delete from " + parentFolder + ".adossier where dossier_0=' || dossier_0 || ';' from " + parentFolder + ".adossier where dossier_0 = '" + EscapeSqlLiteral(schemaName) + "'";
            string queryToDeleteSchemaDataAupdate = "select 'delete from " + parentFolder + ".aupdate where afolder_0=' || afolder_0 || ';' from " + parentFolder + ".aupdate where afolder_0 = '" + EscapeSqlLiteral(schemaName) + "'";


            return new List<string>() { queryToDropdatUser, queryToDropDataUserReport,
                queryOflineUserTableSpace, queryOflineUserIndexTableSpace,
                queryDropUserTableSpace, queryDropUserIndexTableSpace,
                queryToDropRole, queryToDropRoleHiddenFields,
                queryToDropRoleReport, queryToDropRoleReportHiddenFields,
                queryToDeleteSchemaDataInParentFolder, queryToDeleteSchemaDataAdosact,
                queryToDeleteSchemaDataAdosdim, queryToDeleteSchemaDataAdossol,
                queryToDeleteSchemaDataAdossier, queryToDeleteSchemaDataAupdate
            };
        }




        /// <summary>
        /// Generator queries for SQL Server: the schema's tables, views and sequences, selected by
        /// schemaId, come out as drop statements before the literal drops of the schema, the user
        /// and the report user, because SQL Server only drops a schema once it is empty. Ordering
        /// tables and views by name keeps the script the same from one run to the next.
        /// </summary>
        public static List<string> GenerateDropQueriesSqlServer(string schemaName, int schemaId)
        {

            // schemaId is formatted into the filter as a number. The schema name is written into
            // the generated text, and only the object name gets brackets.
            string queryListAtableForUser = string.Format("select 'drop table {0}.[' + sys.tables.name + '];' from sys.tables where sys.tables.schema_id = {1} order by sys.tables.name; ", EscapeSqlLiteral(schemaName), schemaId);
            string queryListAviewForUser = string.Format("select 'drop view {0}.[' + sys.views.name + '];' from sys.views where sys.views.schema_id = {1} order by sys.views.name; ", EscapeSqlLiteral(schemaName), schemaId);
            string queryListAseqForUser = string.Format("select 'drop sequence {0}.[' + sys.sequences.name + '];' from sys.sequences where schema_id = {1}; ", EscapeSqlLiteral(schemaName), schemaId);



            // These three queries select constant strings, so their rows appear on every run. Each
            // query ends with '; ' so the statements stay separate in the joined -Q batch.
            string queryToDropUser = "select 'drop schema " + EscapeSqlLiteral(schemaName) + "'; ";
            string queryToDropdatUser = "select 'drop USER  IF EXISTS  " + EscapeSqlLiteral(schemaName) + "'; ";
            string queryToDropDataUserReport = "select 'drop USER  IF EXISTS  " + EscapeSqlLiteral(schemaName) + "_REPORT'; ";

            return new List<string>() { queryListAtableForUser, queryListAviewForUser, queryListAseqForUser, queryToDropUser, queryToDropdatUser, queryToDropDataUserReport };
        }

    }


}
