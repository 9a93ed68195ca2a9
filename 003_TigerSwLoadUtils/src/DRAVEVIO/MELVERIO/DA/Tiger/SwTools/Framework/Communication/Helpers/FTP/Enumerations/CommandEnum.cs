namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations
{
    /// <summary>
    /// Module name: ICommandEventArgs.cs.
    /// 
    /// Description: Contains the CommandEnum enum.
    /// </summary>
    public enum CommandEnum
    {
        /// <summary>
        /// Dummy command.
        /// </summary>
        AbortActiveFileTransfer,
        /// <summary>
        /// Dummy command.
        /// </summary>
        GetAccountInformation,
        /// <summary>
        /// Dummy command.
        /// </summary>
        AuthenticationData,
        /// <summary>
        /// Dummy command.
        /// </summary>
        AllocateSufficientDiskSpace,
        /// <summary>
        /// Dummy command.
        /// </summary>
        Append,
        /// <summary>
        /// Dummy command.
        /// </summary>
        AuthenticationMechanism,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ClearCommandChannel,
        /// <summary>
        /// Dummy command.
        /// </summary>
        Client,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ChangeToParentDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ConfidentialityProtectionCommand,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ChangeWorkingDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        DeleteFile,
        /// <summary>
        /// Dummy command.
        /// </summary>
        PrivacyProtectedChannel,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ExtendedDataPort,
        /// <summary>
        /// Dummy command.
        /// </summary>
        EnterExtendedPassiveMode,
        /// <summary>
        /// Dummy command.
        /// </summary>
        GetFeatures,
        /// <summary>
        /// Dummy command.
        /// </summary>
        Help,
        /// <summary>
        /// Dummy command.
        /// </summary>
        LanguageNegotiation,
        /// <summary>
        /// Dummy command.
        /// </summary>
        GetDirectoryListing,
        /// <summary>
        /// Dummy command.
        /// </summary>
        SpecifyLongAddressAndPort,
        /// <summary>
        /// Dummy command.
        /// </summary>
        EnterLongPassiveMode,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ReturnLastModifiedTime,
        /// <summary>
        /// Dummy command.
        /// </summary>
        IntegrityProtectedCommand,
        /// <summary>
        /// Dummy command.
        /// </summary>
        MakeDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ListDirectoryContent,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ProvideObjectData,
        /// <summary>
        /// Dummy command.
        /// </summary>
        SetTransferMode,
        /// <summary>
        /// Dummy command.
        /// </summary>
        GetFileNames,
        /// <summary>
        /// Dummy command.
        /// </summary>
        KeepAlive,
        /// <summary>
        /// Dummy command.
        /// </summary>
        SelectOptionsForFeature,
        /// <summary>
        /// Dummy command.
        /// </summary>
        AuthenticationPassword,
        /// <summary>
        /// Dummy command.
        /// </summary>
        EnterPassiveMode,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ProtectionBufferSize,
        /// <summary>
        /// Dummy command.
        /// </summary>
        SpecifyAddressAndPort,
        /// <summary>
        /// Dummy command.
        /// </summary>
        DataChannelProtectionLevel,
        /// <summary>
        /// Dummy command.
        /// </summary>
        PrintWorkingDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        Disconnect,
        /// <summary>
        /// Dummy command.
        /// </summary>
        ReinitializeConnection,
        /// <summary>
        /// Dummy command.
        /// </summary>
        RestartTransfer,
        /// <summary>
        /// Dummy command.
        /// </summary>
        TransferCopyOfFile,
        /// <summary>
        /// Dummy command.
        /// </summary>
        RemoveDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        RenameFrom,
        /// <summary>
        /// Dummy command.
        /// </summary>
        RenameTo,
        /// <summary>
        /// Dummy command.
        /// </summary>
        SendSiteSpecificCommands,
        /// <summary>
        /// Dummy command.
        /// </summary>
        GetFileSize,
        /// <summary>
        /// Dummy command.
        /// </summary>
        MountFileStructure,
        /// <summary>
        /// Dummy command.
        /// </summary>
        GetCurrentStatus,
        /// <summary>
        /// Dummy command.
        /// </summary>
        AcceptAndStoreDataAsFile,
        /// <summary>
        /// Dummy command.
        /// </summary>
        StoreFileUniquely,
        /// <summary>
        /// Dummy command.
        /// </summary>
        SetFileTransferStructure,
        /// <summary>
        /// Dummy command.
        /// </summary>
        GetSystemType,
        /// <summary>
        /// Dummy command.
        /// </summary>
        SetTransferModeToASCIIOrBinary,
        /// <summary>
        /// Dummy command.
        /// </summary>
        AuthenticationUsername,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XChangeToParentDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XMakeDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XPrintCurrentWorkingDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XRCP,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XRemoveDirectory,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XRSQ,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XSendMailIfCannot,
        /// <summary>
        /// Dummy command.
        /// </summary>
        XSendToTerminal
    }
}
