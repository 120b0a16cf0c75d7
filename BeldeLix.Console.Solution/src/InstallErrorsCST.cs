namespace BeldeLix.Console.Solution
{
    /// <summary>
    /// Codes that SolutionCtrl.CreateSolutionFromTarget returns when it cannot create a solution
    /// from a target file; LauncherSolution exits with them. They use the launchers' numbers:
    /// 26 for an execution error, 70 for a target that does not match what the host holds.
    /// </summary>
    public enum InstallErrorsCST
    {
        CST_ERR_ADMIN_CONNECT = 26,
        CST_ERR_SOLUTION_UPDATE = 26,
        CST_ERR_SOLUTIONNAME_EXIST = 70,
        CST_ERR_SOLUTION_UNVALID_CURRENT_COMPONENT = 70,
        CST_ERR_SOLUTION_UNVALID_CURRENT_STATUS = 70
    }
}
