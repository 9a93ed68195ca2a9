/*
 * List entry for a file in a remote directory listing, holding its name, size, modified time and
 * the raw listing line. The size can be set from a number or from text; text that is not a whole
 * number throws.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.ListItems
{
    using System;
    using System.Drawing;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Properties;

    public class File : IListItem
    {
        private string _rawLine;
        private string _name;
        private long _size;
        private DateTime _modified;

        public File()
        { }

        private long ParseSize(string size)
        {
            long value;

            // TryParse allows surrounding whitespace and a leading sign, so " 42" becomes 42 and
            // "-5" becomes -5, while "4.2" or an empty string throws.
            if (long.TryParse(size, out value))
                return value;
            else
                throw new Exception(string.Format("{0} is not valid long number!", size));
        }

        public void SetSize(string size)
        {
            Size = ParseSize(size);
        }

        public void SetSize(long size)
        {
            Size = size;
        }

        public string RawLine
        {
            get { return _rawLine; }
            set { _rawLine = value; }
        }

        public Bitmap Image
        {
            // Returns the file icon from the resources, the same image for every file.
            get { return Resources.File; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public long Size
        {
            get { return _size; }
            // The private setter means Size changes only through the two SetSize overloads.
            private set { _size = value; }
        }

        public DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }
    }
}
