namespace Comet.Common.Utilities.Security
{
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Determines whether certificate revocation is checked for the whole chain.
    ///
    /// See https://learn.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-wintrust_data
    /// </summary>
    [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "Only part of an interop")]
    [SuppressMessage("Naming", "CA1712:Do not prefix enum values with type name", Justification = "Used only in interop")]
    internal enum WinTrustDataRevocationChecks : uint
    {
        /// <summary>
        /// Values are passed as raw uint to WinVerifyTrust, so they must match the native constants
        /// exactly.
        /// </summary>
        None = 0x00000000,
        WholeChain = 0x00000001
    }

    /// <summary>
    /// Specifies the user interface context of the verification.
    /// </summary>
    /// <remarks>
    /// https://learn.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-wintrust_data
    /// 
    /// WTD_UICONTEXT_EXECUTE	0	App installation is about to occur or is occurring.
    /// WTD_UICONTEXT_INSTALL	1	App installation is occurring. This value is directly used for the dwUIContext member but is not directly used for the dwUIContext parameter of the WinVerifyTrustEx function.
    /// </remarks>
    [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "Only part of an interop")]
    [SuppressMessage("Naming", "CA1712:Do not prefix enum values with type name", Justification = "Used only in interop")]
    internal enum WinTrustDataUIContext : uint
    {
        /// <summary>
        /// Zero is the default value of this enum, so an unset member reads as Execute.
        /// </summary>
        Execute = 0x00000000,
        Install = 0x00000001
    }

    /// <summary>
    /// Allow the caller to perform the verification operation without any visual indication.
    /// See https://learn.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-wintrust_data
    /// </summary>
    [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "Only part of an interop")]
    [SuppressMessage("Naming", "CA1712:Do not prefix enum values with type name", Justification = "Used only in interop")]
    internal enum WinTrustDataUIChoice : uint
    {
        /// <summary>
        /// No member is zero, so a default-initialized value matches no named member and must be
        /// set explicitly.
        /// </summary>
        All = 0x00000001,
        /// <summary>
        /// Use None for background checks so no trust dialog is shown to the user.
        /// </summary>
        None = 0x00000002,
        NoBad = 0x00000003,
        NoGood = 0x00000004
    }
    
    /// <summary>
    /// Determines how to process the state data of the trust verification.
    /// See https://learn.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-wintrust_data
    ///
    /// <para>
    /// WTD_STATEACTION_IGNORE          0x00000000  Ignores the subscriber-created structure. In most cases,
    ///                                             specify this value instead of WTD_STATEACTION_AUTO_CACHE or
    ///                                             WTD_STATEACTION_AUTO_CACHE_FLUSH. Setting this value for
    ///                                             this parameter is faster, because it allows the stored trust
    ///                                             and policy providers to decide whether to use automatic caching.
    /// WTD_STATEACTION_VERIFY          0x00000001  Allocates and retrieves a WINTRUST_DATA_STATE_DATA
    ///                                             structure. The structure is placed in the WinTrustData.StateData
    ///                                             member. The specified trust provider must clean up the structure.
    /// WTD_STATEACTION_CLOSE           0x00000002  Frees the WinTrustData.StateData structure created with
    ///                                             WTD_STATEACTION_VERIFY.
    /// WTD_STATEACTION_AUTO_CACHE      0x00000003  Manages the automatic caching of the subject.
    /// WTD_STATEACTION_AUTO_CACHE_FLUSH 0x00000004 Manages the flushing of the subject's cache.
    /// </para>
    /// </summary>
    [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "Only part of an interop")]
    [SuppressMessage("Naming", "CA1712:Do not prefix enum values with type name", Justification = "Used only in interop")]
    internal enum WinTrustDataStateAction : uint
    {
        /// <summary>
        /// Zero is the default value, so an unset state action reads as Ignore and no state data is
        /// kept.
        /// </summary>
        Ignore = 0x00000000,
        /// <summary>
        /// A call with Verify leaves state data allocated; a later call with Close on the same data
        /// is needed to free it.
        /// </summary>
        Verify = 0x00000001,
        /// <summary>
        /// Close is valid only for state data created by a prior Verify call.
        /// </summary>
        Close = 0x00000002,
        /// <summary>
        /// Numbering starts at 1 to match the native union choice constants; zero matches no named
        /// member, so the choice must be set explicitly.
        /// </summary>
        AutoCache = 0x00000003,
        AutoCacheFlush = 0x00000004
    }
    
    /// <summary>
    /// The calling application passes information via the pWintrustData parameter that specifies
    /// what and how information is to be verified. Subscribing callers must provide a WinTrustFileInfo,
    /// WinTrustCatalogInfo, WinTrustBlobInfo, WinTrustSignerInfo, or WinTrustCertInfo structure
    /// in the WinTrustData.Union structure to identify the subject to verify.
    ///
    /// The WinTrustData.Union member is a pointer to a file, catalog, structure, SIGNER_BLOB_INFO,
    /// or certificate file.
    ///
    /// The contents of the union member are determined by the dwUnionChoice member.
    ///
    /// See https://learn.microsoft.com/en-us/windows/win32/api/wintrust/ns-wintrust-wintrust_data
    /// </summary>
    [SuppressMessage("Performance", "CA1815:Override equals and operator equals on value types", Justification = "Only part of an interop")]
    [SuppressMessage("Naming", "CA1712:Do not prefix enum values with type name", Justification = "Used only in interop")]
    internal enum WinTrustDataChoice : uint
    {
        /// <summary>
        /// The pFile member is a pointer to a WinTrustFileInfo structure that contains information
        /// about a file to verify.
        /// </summary>
        File = 1,

        /// <summary>
        /// The pCatalog member is a pointer to a WinTrustCatalogInfo structure that contains information
        /// about a catalog file member to verify.
        /// </summary>
        Catalog = 2,

        /// <summary>
        /// The pBlob member is a pointer to a WinTrustBlobInfo structure that contains information about
        /// a COM+ 1.0 BLOB to verify.
        /// </summary>
        Blob = 3,

        /// <summary>
        /// The pSgnr member is a pointer to a WinTrustSignerInfo structure that contains information about
        /// a subject signer's certificate to verify.
        /// </summary>
        Signer = 4,

        /// <summary>
        /// The pCert member is a pointer to a WinTrustCertInfo structure that contains information about a
        /// certificate in a file or structure to be verified.
        /// </summary>
        Certificate = 5
    }
}
