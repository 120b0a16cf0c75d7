using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// Menu item that, when owner drawn, shows an icon left of its text and the shortcut text on
    /// the right. A text of "-" draws a separator line.
    /// </summary>
    public class RichMenuItem : MenuItem
    {
        /// <summary>
        /// Icon and checkmark use a 16x16 box, and MARGIN spaces all parts.
        /// </summary>
        private const int ICON_SIZE = 16;
        private const int MARGIN = 4;

        public RichMenuItem()
        {
        }

        public RichMenuItem(string text) : base(text)
        {
        }

        public RichMenuItem(string text, EventHandler onClick) : base(text, onClick)
        {
        }

        /// <summary>
        /// Image drawn left of the text; null draws none.
        /// </summary>
        public Image Icon { get; set; }

        /// <summary>
        /// Text drawn right-aligned after the item text.
        /// </summary>
        public string ShortcutText { get; set; } = "";

        private bool IsSeparator
        {
            // A menu text of "-" marks a separator.
            get { return Text == "-"; }
        }

        private bool IsTopLevel
        {
            get { return Parent is MainMenu; }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (IsSeparator)
            {
                // A separator is 8 px high and 16 px wide.
                e.ItemHeight = 2 * MARGIN;
                e.ItemWidth = ICON_SIZE;
                return;
            }

            // A null Text is measured as empty.
            Size textSize = TextRenderer.MeasureText(e.Graphics, Text ?? "", SystemInformation.MenuFont);

            if (IsTopLevel)
            {
                // Top-level items reserve no icon column: text width plus 20 px only when an icon
                // is set.
                e.ItemWidth = textSize.Width + (Icon != null ? ICON_SIZE + MARGIN : 0);
                // Never lower than the system menu bar height.
                e.ItemHeight = Math.Max(textSize.Height, SystemInformation.MenuHeight);
                return;
            }

            Size shortcutSize = TextRenderer.MeasureText(e.Graphics, ShortcutText ?? "", SystemInformation.MenuFont);
            // A 60 px text with a 40 px shortcut gives 16 + 12 + 60 + 16 + 40 = 144 px. The 28 px
            // before the text matches where OnDrawItem starts it.
            e.ItemWidth = ICON_SIZE + 3 * MARGIN + textSize.Width + (shortcutSize.Width > 0 ? 4 * MARGIN + shortcutSize.Width : 0);
            // A 15 px high text gives max(15, 16) + 4 = 20 px.
            e.ItemHeight = Math.Max(textSize.Height, ICON_SIZE) + MARGIN;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            // HotLight also counts, so top-level items highlight on hover.
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                            || (e.State & DrawItemState.HotLight) == DrawItemState.HotLight;

            // Disabled items never get the highlight background.
            using (Brush back = new SolidBrush(selected && Enabled ? SystemColors.Highlight : SystemColors.Menu))
            {
                g.FillRectangle(back, bounds);
            }

            if (IsSeparator)
            {
                int y = bounds.Top + bounds.Height / 2;
                // The line starts after the icon column so it lines up with the item texts.
                g.DrawLine(SystemPens.ControlDark, bounds.Left + ICON_SIZE + 2 * MARGIN, y, bounds.Right - MARGIN, y);
                return;
            }

            Color foreColor = !Enabled ? SystemColors.GrayText : (selected ? SystemColors.HighlightText : SystemColors.MenuText);
            int textLeft = bounds.Left + MARGIN;

            if (!IsTopLevel)
            {
                Rectangle iconBounds = new Rectangle(bounds.Left + MARGIN, bounds.Top + (bounds.Height - ICON_SIZE) / 2, ICON_SIZE, ICON_SIZE);

                if (Icon != null)
                {
                    g.DrawImage(Icon, iconBounds);
                }
                else if (Checked)
                {
                    ControlPaint.DrawMenuGlyph(g, iconBounds, MenuGlyph.Checkmark, foreColor, Color.Transparent);
                }

                // The text starts at the same x with or without an icon, so submenu texts line up.
                textLeft = iconBounds.Right + 2 * MARGIN;
            }
            else if (Icon != null)
            {
                g.DrawImage(Icon, new Rectangle(bounds.Left, bounds.Top + (bounds.Height - ICON_SIZE) / 2, ICON_SIZE, ICON_SIZE));
                textLeft = bounds.Left + ICON_SIZE + MARGIN;
            }

            Rectangle textBounds = new Rectangle(textLeft, bounds.Top, bounds.Right - textLeft - MARGIN, bounds.Height);
            TextRenderer.DrawText(g, Text ?? "", SystemInformation.MenuFont, textBounds, foreColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);

            // Top-level items never show shortcut text.
            if (!IsTopLevel && !string.IsNullOrEmpty(ShortcutText))
            {
                // Drawn in the same rectangle as the text, but right-aligned.
                TextRenderer.DrawText(g, ShortcutText, SystemInformation.MenuFont, textBounds, foreColor,
                    TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
