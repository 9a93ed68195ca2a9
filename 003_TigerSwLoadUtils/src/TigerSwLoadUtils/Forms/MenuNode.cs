/*
 * A Windows Forms tree node that carries a Key alongside its display text, both set in the
 * constructor. The Key setter is private, so outside code cannot replace the Key after creation.
 */
using TigerSwLoadUtils.IEDInformation.Definitions;
using System.Windows.Forms;

namespace TigerSwLoadUtils.Forms
{
    class MenuNode : TreeNode
    {
        #region Private members

        private Key _key; 

        #endregion
        
        #region Public properties

        public Key Key
        {
            get { return _key; }
            private set { _key = value; }
        } 

        #endregion

        #region Constructors

        public MenuNode(string text, Key key)
        {
            this.Text = text;
            this.Key = key;
        }
 
        #endregion
    };
}
