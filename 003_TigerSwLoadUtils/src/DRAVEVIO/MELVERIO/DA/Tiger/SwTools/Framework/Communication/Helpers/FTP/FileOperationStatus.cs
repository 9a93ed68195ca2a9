namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP
{
    /// <summary>
    /// Module name: FileOperationStatus.cs.
    /// 
    /// Description: Contains the FileOperationStatus enum.
    /// </summary>
	public enum FileOperationStatus
	{
        /// <summary>
        /// File operation completed.
        /// </summary>
        Completed,
        /// <summary>
        /// File operation in progress.
        /// </summary>
        InProgress,
        /// <summary>
        /// File operation cancelled.
        /// </summary>
        Cancelled,
        /// <summary>
        /// File operation failed. 
        /// </summary>
        Failed
    }
		
}
