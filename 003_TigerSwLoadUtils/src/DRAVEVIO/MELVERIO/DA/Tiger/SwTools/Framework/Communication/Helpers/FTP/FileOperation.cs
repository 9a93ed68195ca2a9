namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP
{
	/// <summary>
    /// Module name: FileOperation.cs.
    /// 
    /// Description: Contains the FileOperation enum.
    /// </summary>
    public enum FileOperation
	{
        /// <summary>
        /// Read file operation.
        /// </summary>
        Read,
        /// <summary>
        /// Write file operation.
        /// </summary>
        Write,
        /// <summary>
        /// Remove file operation.
        /// </summary>
        Remove,
        /// <summary>
        /// Rename file operation. 
        /// </summary>
        Rename
    }
		
}
