/*
 * Asks the user for a new profile id in a small modal form, then resolves the report's print
 * server, connects to it and asks a direct-mode print request to create the profile.
 * NewInstanceReportServer drives the flow and calls AskProfileId first, so nothing touches the
 * server until an id has been accepted. Every failure ends in null, and only the connection and
 * creation failures show a message here.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Report.Controller;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.Report
{
    /// <summary>
    /// Dialogs of the report scope pane that work on a print server in direct mode.
    /// </summary>
    public class ReportCommonUI
    {
        private readonly Config _cfgConfig;
        private readonly ReportScopePane _reportScopePane;
        private readonly IText _txtHelper;

        public ReportCommonUI(Config pConfig, ReportScopePane pReportScopePane)
        {
            _cfgConfig = pConfig;
            _reportScopePane = pReportScopePane;
            // One text helper from the config supplies every button label and error message in
            // both dialogs.
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
        }

        /// <summary>
        /// Asks the id of a new profile and creates it on the print server from its DEFAULT
        /// profile. Returns the new profile id, or null when cancelled or when the creation failed.
        /// </summary>
        public string NewInstanceReportServer(XmlDocument xmlReport)
        {
            if (xmlReport == null)
                return null;

            string newProfileId = AskProfileId();
            if (string.IsNullOrEmpty(newProfileId))
                return null;

            // The report XML's root element must have a servername child; that child's text is the
            // name used to look up the server.
            IServer server = ServerProvider.GetServer(xmlReport.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
            // When the controller cannot load the server, the method returns null without showing
            // a message.
            if (!_reportScopePane.ReportCtrl.LoadServer(server, _cfgConfig))
                return null;

            // The using block closes the connection on both early returns inside it as well as on
            // success.
            using (ISadFsq sadFsq = ClientBuilder.NewSadfsq(server, _cfgConfig))
            {
                string status = sadFsq.Connect();
                if (status != AdxServer.CST_RESPONSE_OK)
                {
                    MessageBox.Show(_txtHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + status, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }

                var printRequest = new PrintRequestDirectMode(xmlReport, sadFsq, _cfgConfig, _cfgConfig.MODULETRACE);
                string errorMessage;
                // The creation step fills errorMessage itself, and that text is shown as it is,
                // with "Profile " plus the id as the title.
                if (!printRequest.CreateNewInstanceProfile(newProfileId, out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Profile " + newProfileId, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
            return newProfileId;
        }

        /// <summary>
        /// The id becomes part of XML element names (report.profile.ID.status), so only letters,
        /// digits and underscores are accepted; it is kept in upper case like DEFAULT.
        /// </summary>
        private string AskProfileId()
        {
            using (var form = new Form())
            {
                var label = new Label { Text = "New profile id:", Left = 12, Top = 15, AutoSize = true };
                var text = new TextBox { Left = 110, Top = 12, Width = 200, CharacterCasing = CharacterCasing.Upper };
                var ok = new Button { Text = _txtHelper.GetText("btnOk"), Left = 154, Top = 48, DialogResult = DialogResult.OK };
                var cancel = new Button { Text = _txtHelper.GetText("btnCancel"), Left = 235, Top = 48, DialogResult = DialogResult.Cancel };
                form.Text = "Profile";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ClientSize = new System.Drawing.Size(325, 85);
                form.Controls.AddRange(new Control[] { label, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                // An invalid id shows a warning and reopens the same form with its text kept.
                // Cancel or closing the form ends the loop. For example, " ab_1 " becomes "AB_1"
                // and is accepted, while "AB-1" and an empty entry fail the pattern.
                while (form.ShowDialog() == DialogResult.OK)
                {
                    string profileId = text.Text.Trim().ToUpper();
                    if (Regex.IsMatch(profileId, "^[A-Z0-9_]+$"))
                        return profileId;
                    MessageBox.Show(_txtHelper.GetText("errIncorrectParam") + ": '" + profileId + "'", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // Reached only when the form was closed without OK.
            return null;
        }
    }
}
