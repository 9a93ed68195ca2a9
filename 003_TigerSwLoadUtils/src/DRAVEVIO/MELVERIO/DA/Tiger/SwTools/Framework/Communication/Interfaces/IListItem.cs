using System;
using System.Drawing;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: IListItem.cs.
    /// 
    /// Description: Contains the IListItem interface: one entry (file or directory) of a listing.
    /// </summary>
    public interface IListItem
    {
        void SetSize(string size);

        void SetSize(long size);

        string RawLine { get; set; }

        Bitmap Image { get; }

        string Name { get; set; }

        long Size { get; }

        DateTime Modified { get; set; }
    }
}
