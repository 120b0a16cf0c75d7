using System;
using System.Threading;
using System.Windows.Forms;
using BeldeLix.Console.Resources;

namespace BeldeLix.Console.CommonControls
{
    static public class UIHelper
    {
        // Safe thread use, for "responsive" UX
        private delegate void UpdateVisibleDelegate(Control control, bool visible);
        private delegate void UpdateSizeDelegate(Control control, int width,  int height);

        /// <summary>
        /// Callable from any thread; off the UI thread it re-enters itself through Invoke, which
        /// blocks until the UI thread has run it. Null is ignored.
        /// </summary>
        public static void UpdateSize(Control control, int width, int height)
        {
            if (control == null)
                return;

            if (control.InvokeRequired)
            {
                // Marshals only when this thread reports Running; otherwise the call returns with
                // nothing changed.
                if ((Thread.CurrentThread.ThreadState & ~ThreadState.Background) == ThreadState.Running)
                {
                    control.Invoke(new UpdateSizeDelegate(UpdateSize), control, width, height);
                    return;
                }
            }
            else
            {
                // Both dimensions change within one layout suspension, so layout runs once, then
                // the control and its children repaint.
                control.SuspendLayout();
                control.Width = width;
                control.Height = height;
                control.ResumeLayout(true);
                control.Invalidate(true);
            }
        }

        /// <summary>
        /// Same thread rule as UpdateSize, applied to Visible.
        /// </summary>
        public static void UpdateVisible(Control control, bool visible)
        {
            if (control == null)
                return;

            if (control.InvokeRequired)
            {
                if ((Thread.CurrentThread.ThreadState & ~ThreadState.Background) == ThreadState.Running)
                {
                    control.Invoke(new UpdateVisibleDelegate(UpdateVisible), control, visible);
                    return;
                }
            }
            else
            {
                control.SuspendLayout();
                control.Visible = visible;
                control.ResumeLayout(true);
                control.Invalidate(true);
            }
        }

        /// <summary>
        /// Resize the columns of the ListView to the maximum entry width (AutoResizeColumns), and then
        /// adjust the column width to take into account the header.
        /// </summary>
        public static void AutoResizeColumns(ListView lv)
        {
            if (lv == null)
                return;

            // First resize the columns to the content
            lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            // Then  adjust the column width to take into account the header.
            var columns = lv.Columns;
            for (int i = 0; i < columns.Count; i++)
            {
                // Content sizing can leave a column narrower than its header; a header measuring
                // 60 px gives 70, widening a 45 px column but not an 80 px one.
                var headerWidth = TextRenderer.MeasureText(columns[i].Text, lv.Font).Width + 10; // +10 for a bit more padding
                if (headerWidth > columns[i].Width)
                    columns[i].Width = headerWidth;
            }
        }

        /// <summary>
        /// Pop up a standard dialog box to allow the user to select a directory.
        /// </summary>
        public static string SelectDestinationDirectory()
        {
            string folderSelected = null;
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            try
            {
                folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
                // Opens at the last folder the user confirmed.
                folderBrowserDialog1.SelectedPath = SettingsHelper.Instance.DefaultFolderLocation;
                folderBrowserDialog1.ShowNewFolderButton = true;

                // On cancel this returns null and the saved default is kept.
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    folderSelected = folderBrowserDialog1.SelectedPath;
                    SettingsHelper.Instance.DefaultFolderLocation = folderSelected;
                }
            }
            finally
            {
                // Runs even if ShowDialog throws, so the dialog is always disposed.
                folderBrowserDialog1.Dispose();
            }

            return folderSelected;
        }
    }
}
