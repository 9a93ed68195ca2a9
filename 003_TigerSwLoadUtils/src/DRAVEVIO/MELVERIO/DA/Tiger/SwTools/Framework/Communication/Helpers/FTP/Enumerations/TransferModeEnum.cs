namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations
{
    /// <summary>
    /// Module name: TransferMode.cs.
    /// 
    /// Description: Contains the TransferMode enum.
    /// </summary>
    public enum TransferModeEnum
    {
        /// <summary>
        /// Binary transfer mode (e.g. 01001110).
        /// </summary>
        Binary,
        /// <summary>
        /// Text transfer mode (e.g. characters).
        /// </summary>
        Text
    }
}
