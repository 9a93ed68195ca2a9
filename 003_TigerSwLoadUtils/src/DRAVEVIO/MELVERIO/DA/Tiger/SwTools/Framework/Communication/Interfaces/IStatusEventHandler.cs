using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// Module name: IStatusEventHandler.cs.
    /// 
    /// Description: Contains the Status event handler type.
    /// </summary>
    public delegate void StatusEventHandler(object sender, StatusEventArgs e);
}
