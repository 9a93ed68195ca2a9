using System.Windows.Forms;
using System.Drawing; 

namespace TigerSwLoadUtils.MRU
{
    /// <summary>
    /// Keeps the MRUItem it was built from, so a click handler can get it back through MRUI.
    /// </summary>
    public class MRUMenuItem : ToolStripMenuItem
    {
        // Private data

        private MRUItem m_MRUI = null;

        /// <summary>
        /// Creates a menu item for a most recently used file item.
        /// The item's display name is shown as text and its file path as tool tip.
        /// </summary>
        /// <param name="MRUI"> Most Recently Used File Item</param>
        /// <param name="image"> Icon of the list Item</param>
        public MRUMenuItem(MRUItem MRUI, Image image)
        {
            m_MRUI = MRUI;
            // Text and tooltip are set only here and do not follow later changes to the item. A
            // null MRUI throws at this line.
            this.Text = m_MRUI.DisplayName;
            this.ToolTipText = m_MRUI.FilePath;
            this.Image = image;
        }

        // Data Access Methods
        public MRUItem MRUI
        {
            get { return m_MRUI; }
        }
    }
}
