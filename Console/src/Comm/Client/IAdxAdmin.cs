using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;

namespace BeldeLix.Console.Comm.Client
{
    /// <summary>
    /// This interface should be implemented by any ADXRoot server object.
    /// </summary>
    // ******************************************************************************************
    public interface IAdxAdmin : IFSServer
    {
        /// <summary>
        /// Following the return convention of the other members, the string is Error.STATE_OK or an
        /// error message, and the out list carries the solutions.
        /// </summary>
        string GetListSolutions(out CAdxSolutionList padxSolList);
		string SetSaveListSolutions(CAdxSolutionList pAdxListSolution);
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pAdxInstall">out adxinstall</param>
        /// <returns>Error Error.STATE_OK or error message</returns>
        // ******************************************************************************************
        string GetAdxInstall(out CAdxInstall pAdxInstall);
        /// <summary>
        /// 
        /// </summary>
        /// <param name="xmlDoc">xml doc</param>
        /// <returns>Error Error.STATE_OK or error message </returns>
        // ******************************************************************************************
        string GetAdxInstall(out XmlDocument pxmlDoc);
        /// <summary>
        /// 
        /// </summary>
        /// <param name="CAdxInstall">adx install object</param>
        /// <returns>Error Error.STATE_OK or error message </returns>
        // ******************************************************************************************
        string SetAdxInstall(CAdxInstall pAdxinstall);
        /// <summary>
        /// Member used for adx queries based on SAD stored procedures (e.g. sadxx_d24x.ksp)
        /// </summary>
        // ******************************************************************************************
        ISadFsq AdxSadfsqCli { get; }
        /// <summary>
        /// Member used for adx queries to EGMNT local machine resource ressource (readAdxFolderVariables())
        /// </summary>
		IAdxdWhat AdxdWhatCli { get; }
    }
}
