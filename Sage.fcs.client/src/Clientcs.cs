/*
 * Declares the enums and COM-visible, dispatch-only interfaces that COM callers use to hand
 * request data to this assembly. The request data covers local configuration entries, the global
 * account-database parameter groups (password, certificate-revocation checks, activation, SAML,
 * SageID, LDAP), a generic work execution request and a statement import request. The interfaces
 * hold only get/set properties, so they carry data and have no behaviour. The enums type the
 * product, owner, rights-level and family choices.
 */
using Sage.fcs.client.Internal;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Sage.fcs.client
{
    #region Strongly typing equivalent ENuM
    /// <summary>
    /// Values are numbered implicitly from CS = 0 through NFS = 7. Inserting or reordering a member
    /// renumbers every member after it, which changes the integers seen by any caller that stores
    /// them.
    /// </summary>
    public enum DatabaseProductID
    {
        CS,
        U2,
        DWH,
        BCP,
        PDS,
        P5,
        NEXT,
        NFS,
    }

    /// <summary>
    /// Implicit numbering gives DBA = 0, DBO = 1 and USER = 2.
    /// </summary>
    public enum DatabaseOwner
    {
        DBA,
        DBO,
        USER,
    }

    /// <summary>
    /// Implicit numbering gives CURRENTUSER = 0, USER = 1 and PROFILE = 2.
    /// </summary>
    public enum FunctionRightsLevel
    {
        CURRENTUSER,
        USER,
        PROFILE,
    }

    /// <summary>
    /// BCP is pinned at 0, so the rest follow as DTS = 1, PDS = 2, SMP_P5 = 3, SXA = 4 and U2 = 5.
    /// This enum reuses the names BCP, PDS and U2 from DatabaseProductID with different numbers:
    /// BCP is 3 there but 0 here, and U2 is 1 there but 5 here. Convert between the two enums by
    /// name; casting the integer gives the wrong product.
    /// </summary>
    public enum ApifmtProductID
    {
        BCP = 0,
        DTS,
        PDS,
        SMP_P5,
        SXA,
        U2,
    }

    /// <summary>
    /// Implicit numbering gives DEBIT = 0, CREDIT = 1 and STATEMENT_REPORT = 2.
    /// </summary>
    public enum FamilyType
    {
        DEBIT,
        CREDIT,
        STATEMENT_REPORT,
    }
    #endregion Strongly typing equivalent Enum

    #region configuration.config local file
#pragma warning disable 108

    /// <summary>
    /// A dispatch-only interface with a fixed GUID is bound late, by member name. Renaming a
    /// property or changing the GUID breaks callers already built against it. Every entry is a
    /// string, including the timeout, retry base, serial number and certificate flag, so any
    /// parsing into numbers or flags is left to whoever reads the values.
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("E471041C-888A-4107-A0BF-6BEE2ADFEAF5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IConfigFileReq
    {
        /// <summary>
        /// This is a string here, whereas the securitylevel member of the JSON User class is an
        /// Int32.
        /// </summary>
        string securitylevel { get; set; }
        /// <summary>
        /// Each of the three servers has an http and an https host entry, so a server is configured
        /// as a pair of properties.
        /// </summary>
        string http_servicehost_SCASServer { get; set; }
        string https_servicehost_SCASServer { get; set; }
        string http_servicehost_SCDTSServer { get; set; }
        string https_servicehost_SCDTSServer { get; set; }
        string http_servicehost_SCPSServer { get; set; }
        string https_servicehost_SCPSServer { get; set; }
        string autogeneratecertificate { get; set; }
        string serialnumber { get; set; }
        string apifmtresponsetimeout { get; set; }
        string apifmtbasetimetry { get; set; }
        string apifmtpdfviewer { get; set; }
        string apifmtprinter { get; set; }
    }
    #endregion configuration.config local file

    #region Database parameters global
    #region global accounts database structure
    #region password related
    /// <summary>
    /// Members prefixed with b are declared int rather than bool, so callers pass flags as
    /// integers. Durations are split into a Type member and a Count member, for example
    /// iAccountsLockoutPeriodType with iAccountsLockoutPeriodCount, so one duration spans two
    /// properties.
    /// </summary>
    [ComVisible(true), GuidAttribute("A71E763C-5212-458B-A0E7-47A6A85FBDD3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdatePassword
    {
        /* Security related */
        int bTrustedConnection { get; set; }
        int iAccountsMinDigitsInPassword { get; set; }
        int iAccountsMinCapLettersInPassword { get; set; }
        int iAccountsMinPasswordLength { get; set; }
        int iAccountsCheckPasswordsHistoryLength { get; set; }
        int bAccountsCheckPasswordsDifferFromUserName { get; set; }
        string sAccountsDefaultPassword { get; set; }
        int iAccountsDefaultPasswordValidityPeriodType { get; set; }
        int iAccountsDefaultPasswordValidityPeriodCount { get; set; }
        int iAccountsPasswordValidityPeriodType { get; set; }
        int iAccountsPasswordValidityPeriodCount { get; set; }
        int iAccountsLockoutAfterAttemtsCount { get; set; }
        int iAccountsLockoutPeriodType { get; set; }
        int iAccountsLockoutPeriodCount { get; set; }
    }

    #endregion password related
    #region CRL related

    /// <summary>
    /// Every member is an int, including the two b-prefixed flags.
    /// </summary>
    [ComVisible(true), GuidAttribute("62CDA182-6B79-4185-8C41-021477366DFE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateSecure
    {
        int iSecureAuthenticationCheckCRLMode { get; set; }
        int iSecureAuthenticationCheckCRLFlag { get; set; }
        int bSecureAuthenticationCheckCertificateSignature { get; set; }
        int bSecureAuthenticationCheckCertificateDates { get; set; }
        int iSecureAuthenticationPurgePeriod { get; set; }
    }

    #endregion CRL related
    #region Activation related
    /// <summary>
    /// Users, sites, profiles, blacklist and whitelist each get an enabled flag, a four-eyes flag
    /// and an iInactive value. Params, conception and correspondances get only a four-eyes flag.
    /// All of these are int.
    /// </summary>
    [ComVisible(true), GuidAttribute("1893FCC0-C547-4372-BF3A-18C22E61F956")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateActivation
    {
        int bUsersEnabled { get; set; }
        int bSitesEnabled { get; set; }
        int bProfilesEnabled { get; set; }
        int bBlacklistEnabled { get; set; }
        int bWhitelistEnabled { get; set; }
        int bFourEyesUsersEnabled { get; set; }
        int bFourEyesSitesEnabled { get; set; }
        int bFourEyesProfilesEnabled { get; set; }
        int bFourEyesParamsEnabled { get; set; }
        int bFourEyesConceptionEnabled { get; set; }
        int bFourEyesCorrespondancesEnabled { get; set; }
        int bFourEyesBlacklistEnabled { get; set; }
        int bFourEyesWhitelistEnabled { get; set; }
        int iInactiveUsers { get; set; }
        int iInactiveSites { get; set; }
        int iInactiveProfiles { get; set; }
        int iInactiveBlacklist { get; set; }
        int iInactiveWhitelist { get; set; }
    }
    #endregion Activation related

    #region S.L.I related
    /// <summary>
    /// Unlike the int flags in the groups above, bEnabled is a real bool. The certificate and
    /// metadata are passed as strings.
    /// </summary>
    [ComVisible(true), GuidAttribute("B75B6F65-265D-4BCA-88CC-1FCC4813D3C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateSAML
    {
        bool bEnabled{  get; set; }
        string sIdProvSsoUrl{  get; set; }
        string sIdProvIdent { get; set; }
        string sSrvProvIdent { get; set; }
        string sMetaData { get; set; }

        string sCookie { get; set; }
        string sCertificate{ get; set; }
        string sCertificateName { get; set; }
    }

    /// <summary>
    /// The flags are bool. The certificate, its password, the encryption key and the IV all travel
    /// as strings, so any decoding happens on the receiving side.
    /// </summary>
    [ComVisible(true), GuidAttribute("71C29931-3AF7-4A8D-A4A0-604F40C780EC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateSageID
    {
        bool bSageIDEnabled { get; set; }

        string sSageIDCertificate { get; set; }
        string sSageIDCertificatePassword { get; set; }
        string sSageIDCertificateName { get; set; }

        bool bSageIDUseProductionEnvironment { get; set; }
        string sSageIDEncryptionKey { get; set; }
        string sSageIDIV { get; set; }
        string sSageIDFCSClientID { get; set; }
        string sSageIDFCSScope { get; set; }
    }
    #endregion S.L.I related

    #region LDAP

    /// <summary>
    /// The custom and secondary servers share the host, port, SSL, credentials-type and bind
    /// fields. Only the custom server has the base DN, user-ID name, object-class and group-member
    /// attribute members. Flags here are int, as in the password group.
    /// </summary>
    [ComVisible(true), GuidAttribute("E8F3284C-18FE-411F-AB62-F724A5B7E75C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateLDAP
    {
        int bUseCustomLDAPServer { get; set; }
        string sCustomLDAPServerHost { get; set; }
        int iCustomLDAPServerPort { get; set; }
        int bCustomLDAPServerUseSSL{ get; set; }
        int iCustomLDAPServerCredentialsType { get; set; }
        string sCustomLDAPServerBindDN { get; set; }
        string sCustomLDAPServerBindPassword { get; set; }
        string sCustomLDAPServerBaseDN { get; set; }
        string sCustomLDAPServerUserIDName { get; set; } 
        string sCustomLDAPServerUserObjectClass { get; set; } 
        string sCustomLDAPServerGroupObjectClass { get; set; } 
        string sCustomLDAPServerGroupMemberAttribute { get; set; } 

        int bUseSecondaryLDAPServer { get; set; }
        string sSecondaryLDAPServerHost { get; set; } 
        int iSecondaryLDAPServerPort { get; set; } 
        int bSecondaryLDAPServerUseSSL{ get; set; } 
        int iSecondaryLDAPServerCredentialsType { get; set; } 
        string sSecondaryLDAPServerBindDN { get; set; } 
        string sSecondaryLDAPServerBindPassword { get; set; } 
    }
    #endregion LDAP
    #endregion global accounts database structure
#pragma warning restore 108
    #endregion Database parameters global

    #region Database Apifmt API objects.
#pragma warning disable 108

    /// <summary>
    /// product is typed with ApifmtProductID, so a late-bound caller passes one of its integers 0
    /// to 5. The other fields are strings, plus the concatdata bool.
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("A7728E00-D31E-4F5F-A63E-13850226C490")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGenericWorkExecReq
    {
        ApifmtProductID product { get; set; }
        string project { get; set; }
        string work { get; set; }
        string infile { get; set; }
        string outfile { get; set; }
        string cmdargs { get; set; }
        bool concatdata { get; set; }
    }
#pragma warning restore 108
    #endregion Database Apifmt API objects

    #region Database supervision API objects

    #region Schema supervision datatypes
#pragma warning disable 108

    /// <summary>
    /// Every field is a string, including the two control flags ctrlconti and ctrlinte.
    /// </summary>
    [ComVisible(true), GuidAttribute("8D1C0008-ABE4-4856-B521-45FA451929AE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IImportStmtReq
    {
        string filepath { get; set; }
        string origin { get; set; }
        string entity { get; set; }
        string bic { get; set; }
        string format { get; set; }
        string type { get; set; }
        string ctrlconti { get; set; }
        string ctrlinte { get; set; }
    }
#pragma warning restore 108
    #endregion Schema supervision datatypes

    #endregion Database supervision API objects



}
