/*
 * List entry for a folder: it shows the Folder image from resources, and its Size is set to zero
 * in the constructor and cannot be changed. RawLine, Name and Modified are plain settable values.
 */
using System;
using System.Drawing;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Properties;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems
{
    public class Directory : IListItem
    {
        public Directory()
        {
            Size = 0;
        }
        /// <summary>
        /// Both SetSize overloads always throw, so code that sets sizes on every IListItem must
        /// skip Directory entries.
        /// </summary>
        public void SetSize(String size)
        {
            throw new NotImplementedException("Directory size is always zero and cannot be set!");
        }
        public void SetSize(long size)
        {
            throw new NotImplementedException("Directory size is always zero and cannot be set!");
        }
        public String RawLine
        {
            get;
            set;
        }
        public Bitmap Image
        {
            get { return Resources.Folder; }
        }
        public String Name
        {
            get;
            set;
        }
        public long Size
        {
            get;
            private set;
        }
        public DateTime Modified
        {
            get;
            set;
        }
    }
}
