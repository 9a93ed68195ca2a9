using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: IListReadyEventHandler.cs.
    /// 
    /// Description: Contains the ListReady event handler type.
    /// </summary>
    public delegate void ListReadyEventHandler(object sender, ListReadyEventArgs e);
}
