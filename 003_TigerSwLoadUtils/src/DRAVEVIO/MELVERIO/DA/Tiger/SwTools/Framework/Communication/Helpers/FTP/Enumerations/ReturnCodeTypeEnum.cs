namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations
{
    /// <summary>
    /// Module name: IReturnCodeTypeEventArgs.cs.
    /// 
    /// Description: Contains the ReturnCodeTypeEnum enum.
    /// </summary>
    public enum ReturnCodeTypeEnum
    {
        /// <summary>
        /// Preliminary code
        /// </summary>
        PositivePreliminaryReply,
        /// <summary>
        /// Positive code before executing next command
        /// </summary>
        PositiveCompletionReply,
        /// <summary>
        /// Positive preliminary code
        /// </summary>
        PositiveIntermediateReply,
        /// <summary>
        /// Trasitory negative code
        /// </summary>
        TransientNegativeCompletionReply,
        /// <summary>
        /// Permanent negative code
        /// </summary>
        PermanentNegativeCompletionReply,
        /// <summary>
        /// Authentication code
        /// </summary>
        ProtectedReply
    }
}
