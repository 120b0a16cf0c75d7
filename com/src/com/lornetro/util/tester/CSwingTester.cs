/*
 * Abstract tester base that keeps a Swing main frame and exposes it through getMainFrame.
 */
using java.lang;

namespace com.lornetro.util.tester {
    public abstract class CSwingTester : CBaseTester {

        private javax.swing.JFrame pMainFrame;

		public CSwingTester(string[] args):base(args) {
		}


		public virtual javax.swing.JFrame getMainFrame() {
            return pMainFrame;
        }
    }
}
