/*
 * Finds the workspace folders a console tester uses. The workspace root is the parent of the user
 * directory when that parent contains a metadata folder; otherwise it is the user directory
 * itself. The builder project and the shared libraries folder are both resolved under that root,
 * so subclasses only have to supply the builder name.
 */
using System;

namespace com.lornetro.util.tester {
    public abstract class CConsoleTesterWorkspace : CConsoleTester {

        #region CONSTANTES ...... 

        private const string LIBS_PROJECT_NAME = "_LIBS";

        private const string METADATA = ".metadata";

        #endregion

        #region PROTOTYPE ....... 

        protected internal abstract string getBuilderName();

		#endregion

		#region USER METHODES ....... 

		protected internal virtual CXFileDir getWorkSpaceDir() {
            CXFileDir.iz();
            CXFileDir lUserDir = CConsoleTester.getUserDir();// C:\dev 
            CXFileDir lParentDir = new CXFileDir(lUserDir.getParent());// C:\

            // mettre les libs dans workspaceDir 
            CXFileDir lWorkspaceMetadataDir = new CXFileDir(lParentDir, METADATA);
            // A metadata folder marks the parent as the workspace. For example, with user dir
            // C:\dev and an existing C:\.metadata, the root is C:\.
            if (lWorkspaceMetadataDir.exists()) {
                // au dessus C:\ 
                return lParentDir;
            }

            // courant C:\dev 
            return CConsoleTester.getUserDir();
        }


        public CConsoleTesterWorkspace(String[] args)
            : base(args) {
        }

        protected internal virtual CXFileDir getProjectBuilderDir() {
            CXFileDir.iz();
            // The result depends on getBuilderName, so each subclass gets its own project folder
            // beside the libraries folder.
            return new CXFileDir(getWorkSpaceDir(), getBuilderName());
        }

        #endregion


        #region OVERRIDES ........ 

        public override String[] getCorrections()
        {
			return new String[] {};
        }

		#endregion

		#region METHODES .........

		public virtual CXFileDir getProjectLibsDir() {
            CXFileDir.iz();
            return new CXFileDir(getWorkSpaceDir(), LIBS_PROJECT_NAME);
        }

		#endregion

		public override String getVersion() {
            return "2009/06/17";
        }

    }
}
