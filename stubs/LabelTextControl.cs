/*
 * Stand-in for the host program's shared LabelTextControl: one row of an icon, a title and a text
 * box, with a tool tip.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Fastech.Shared.Controls
{
    /// <summary>
    /// Lays out one row: a square icon near the left edge, vertically centred, the title from past
    /// the icon to the middle, and the text box filling the right half. ToolTipText puts the same
    /// tip on title and box, and setting IconSize lays the row out again.
    /// </summary>
    public class LabelTextControl : UserControl
    {
        private readonly PictureBox m_icon = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label m_title = new Label { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly TextBox m_content = new TextBox();
        private readonly ToolTip m_toolTip = new ToolTip();
        private int m_iconSize = 16;

        public LabelTextControl()
        {
            Height = m_content.Height + 6;
            Controls.Add(m_icon);
            Controls.Add(m_title);
            Controls.Add(m_content);
        }

        public Image Icon
        {
            get { return m_icon.Image; }
            set { m_icon.Image = value; }
        }

        public int IconSize
        {
            get { return m_iconSize; }
            set { m_iconSize = value; PerformLayout(); }
        }

        public string Title
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public string Content
        {
            get { return m_content.Text; }
            set { m_content.Text = value; }
        }

        public HorizontalAlignment ContentTextAlign
        {
            get { return m_content.TextAlign; }
            set { m_content.TextAlign = value; }
        }

        public bool ContentReadOnly
        {
            get { return m_content.ReadOnly; }
            set { m_content.ReadOnly = value; }
        }

        public string ToolTipText
        {
            get { return m_toolTip.GetToolTip(m_content); }
            set
            {
                m_toolTip.SetToolTip(m_title, value);
                m_toolTip.SetToolTip(m_content, value);
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int height = ClientSize.Height;
            int half = ClientSize.Width / 2;
            m_icon.SetBounds(3, (height - m_iconSize) / 2, m_iconSize, m_iconSize);
            m_title.SetBounds(m_iconSize + 8, 0, half - m_iconSize - 8, height);
            m_content.SetBounds(half, (height - m_content.Height) / 2, ClientSize.Width - half - 3, m_content.Height);
        }
    }
}
