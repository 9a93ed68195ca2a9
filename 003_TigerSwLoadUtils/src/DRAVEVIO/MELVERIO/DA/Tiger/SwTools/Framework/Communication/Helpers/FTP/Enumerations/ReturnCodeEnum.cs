/*
 * Declares ReturnCodeEnum, a flat list of named server reply outcomes for the FTP helpers; no
 * member has an explicit value, so each is numbered implicitly from zero in declaration order.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations
{
    /// <summary>
    /// Module name: IReturnCodeEventArgs.cs.
    /// 
    /// Description: Contains the ReturnCodeEnum enum.
    /// </summary>
    public enum ReturnCodeEnum
    {
#pragma warning disable 1591
        /// <summary>
        /// Series takes the value 0 and each later member is one greater than the one above, so
        /// inserting, removing or reordering members shifts the numeric value of every member after
        /// it, which matters wherever these values are cast to int or stored.
        /// </summary>
        Series,
        RestartMarkerReplay,
        ServiceReadyInMinutes,
        TransferStarting,
        AboutToOpenDataConnection,
        CommandOkay,
        SuperfluousAtThisSite,
        SystemStatus,
        DirectoryStatus,
        FileStatus,
        HelpMessage,
        SystemType,
        ServiceReadyForNewUser,
        ServiceClosingControlConnection,
        NoTransferInProgress,
        FileActionSuccessful,
        EnteringPassiveMode,
        EnteringLongPassiveMode,
        EnteringExtendedPassiveMode,
        UserLoggedIn,
        UserLoggedOut,
        LogoutCommandNoted,
        SecurityDataExchangeComplete,
        RequestedFileActionOkay,
        PathCreated,
        UserNameOkay,
        NeedAccount,
        FileActionPending,
        ServiceNotAvailable,
        CanNotOpenDataConnection,
        ConnectionClosed,
        InvalidCredentials,
        HostUnavailable,
        FileActionNotTaken,
        ActionAborted,
        InsufficientStorageSpace,
        SyntaxError,
        ParameterSyntaxError,
        CommandNotImplemented,
        BadSequenceOfCommands,
        CommandNotImplementedForParameter,
        NotLoggedIn,
        NeedAccountForStoringFiles,
        FileUnavailable,
        PageTypeUnknown,
        ExceededStorageAllocation,
        FileNameNotAllowed,
        IntegrityProtectedReply,
        ConfidentialityAndIntegrityProtectedReply,
        /// <summary>
        /// Last member, value 49 (fifty members counted from Series at 0).
        /// </summary>
        ConfidentialityProtectedReply
#pragma warning restore 1591
    }
}
