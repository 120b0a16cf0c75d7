using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// Information panel listing messages, one line each, with an icon picked by index
    /// (0 info, 1 warning, 2 error).
    /// </summary>
    public class AdxToolTip : Panel
    {
        public const int CST_NWARN = 1;

        private readonly ListView _lvMessages;

        public AdxToolTip()
        {
            _lvMessages = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                HeaderStyle = ColumnHeaderStyle.None,
                BorderStyle = BorderStyle.None,
                FullRowSelect = true,
                MultiSelect = false,
                BackColor = SystemColors.Info
            };
            _lvMessages.Columns.Add("", 400);
            _lvMessages.Resize += (sender, e) => _lvMessages.Columns[0].Width = _lvMessages.ClientSize.Width;
            Controls.Add(_lvMessages);
        }

        /// <summary>
        /// Loads the message icons from the configuration's resources.
        /// </summary>
        public void Init(Config pConfig)
        {
            ImageList images = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
            foreach (string strIcon in new[] { "info16.ico", "warning16.ico", "error16.ico" })
            {
                Icon icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, strIcon, pConfig);
                if (icon != null)
                {
                    images.Images.Add(icon);
                }
            }
            _lvMessages.SmallImageList = images;
        }

        /// <summary>
        /// Removes every message.
        /// </summary>
        public void NoMessages()
        {
            _lvMessages.Items.Clear();
        }

        /// <summary>
        /// Adds one message line with the icon at the given index.
        /// </summary>
        public void AddMessage(int pnIcon, string pstrMessage)
        {
            _lvMessages.Items.Add(new ListViewItem(pstrMessage, pnIcon));
        }
    }
}
