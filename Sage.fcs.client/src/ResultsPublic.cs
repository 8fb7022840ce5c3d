/*
 * Plain data holders that carry request settings and reply contents for the client, with no logic
 * beyond auto-implemented get/set properties. Each class implements a matching interface, and the
 * ...Rep classes hold what a call returns. Most list-like members are typed Object, while a few
 * members nest concrete classes from here: ProjectList holds an ApifmtFamily and an ApifmtFormat,
 * and ApifmtWorkDataRep holds a WorkList. The DataParamsUpdate classes mostly start their int
 * members at -1, so a member left unassigned stays distinguishable from a chosen 0 or 1.
 * Reference-typed members start as null and must be set by whoever fills the object.
 */
using System;

namespace Sage.fcs.client
{
    namespace Public
    {
        /// <summary>
        /// Same five strings as the internal LoginRep, without its error member.
        /// </summary>
        public class LoginRep : ILoginRep
        {
            public string authorization { get; set; }
            public string description { get; set; }
            public string twofactorauth { get; set; }
            public string fcsuser { get; set; }
            public string idpurl { get; set; }
        }

        /// <summary>
        /// valid is a string rather than a bool, so readers compare its text; a new instance holds
        /// null.
        /// </summary>
        public class VerifCodeRep : IVerifCodeRep
        {
            public string valid { get; set; }
        }

        /// <summary>
        /// Carries the first three members of LoginRep, without fcsuser and idpurl.
        /// </summary>
        public class PasswordRep : IPasswordRep
        {
            public string authorization { get; set; }
            public string description { get; set; }
            public string twofactorauth { get; set; }
        }

        /// <summary>
        /// The lists are typed as Object, so no element type is checked at compile time. Readers
        /// must cast to whatever type the producer stored. The other Object members in this file
        /// work the same way.
        /// </summary>
        public class UserListRep : IUserListRep
        {
            public System.Object users { get; set; }
            public System.Object profiles { get; set; }
            public System.Object sites { get; set; }
        }


        /// <summary>
        /// projects is Object, so nothing here ties its elements to the ProjectList class below,
        /// and readers must cast to what the producer stored.
        /// </summary>
        public class ProjectListRep : IProjectListRep
        {
            public Object projects { get; set; }
        }

        public class ProjectList : IProjectList
        {
            public string code { get; set; }
            public string name { get; set; }
            /// <summary>
            /// family and format are typed references to the classes further down, unlike types,
            /// which is Object; a new ProjectList leaves all three null until assigned.
            /// </summary>
            public Object types { get; set; }
            /// <summary>
            /// licence, nbrwork and productid are plain ints with no initializer, so an unset value
            /// reads 0.
            /// </summary>
            public int licence { get; set; }
            public ApifmtFamily family { get; set; }
            public ApifmtFormat format { get; set; }
            public int nbrwork { get; set; }
            public int productid { get; set; }
        }

        public class WorkgroupListRep : IWorkgroupListRep
        {
            /// <summary>
            /// selectedworkgroup is a single string held beside the workgroups list, which is
            /// Object like the other lists here.
            /// </summary>
            public string selectedworkgroup { get; set; }
            public Object workgroups { get; set; }
        }

        public class WorkListRep : IWorkListRep
        {
            public System.Object works { get; set; }
        }

        /// <summary>
        /// types and tasks are Object, so readers cast them; name and version are plain strings
        /// with no format imposed here.
        /// </summary>
        public class WorkList : IWorkList
        {
            public string code { get; set; }
            public string name { get; set; }
            public string version { get; set; }
            public Object types { get; set; }
            public Object tasks { get; set; }
        }

        public class ApifmtWorkType : IApifmtWorkType
        {
            public int code { get; set; }
            public string desc { get; set; }
        }

        /// <summary>
        /// Inside this namespace the simple name Task resolves to this class, so code written here
        /// that needs System.Threading.Tasks.Task has to qualify it fully.
        /// </summary>
        public class Task : ITask
        {
            public string param { get; set; }
        }

        public class TranscoTableListRep : ITranscoTableListRep
        {
            public System.Object tables { get; set; }
        }

        public class ProfileListRep : IProfileListRep
        {
            public Object profiles { get; set; }
        }

        public class ApifmtFormatListRep : IApifmtFormatListRep
        {
            public Object formats { get; set; }
        }

        public class ApifmtFamilyListRep : IApifmtFamilyListRep
        {
            public Object families { get; set; }
        }

        public class ApifmtProductListRep : IApifmtProductListRep
        {
            public Object products { get; set; }
        }

        /// <summary>
        /// Both members are strings; secretqrcode is held as text and nothing here checks or
        /// converts it.
        /// </summary>
        public class SecretCodeRep : ISecretCodeRep
        {
            public string secretcode { get; set; }
            public string secretqrcode { get; set; }
        }

        public class FunctionRightsRep : IFunctionRightsRep
        {
            /// <summary>
            /// functions is Object; ProductRightsRep declares the same single member but is a
            /// separate type with no shared base.
            /// </summary>
            public Object functions { get; set; }
        }

        public class LicenseListRep : ILicenseListRep
        {
            public Object licenses { get; set; }
            public Object products { get; set; }
        }

        public class LicenseDetailsRep : ILicenseDetailsRep
        {
            public Object features { get; set; }
        }

        public class LicenseCreateRep : ILicenseCreateRep
        {
            /// <summary>
            /// enddate is a string, so no date parsing or validation happens here.
            /// </summary>
            public string enddate { get; set; }
        }

        public class ApifmtWorkDataRep : IApifmtWorkDataRep
        {
            /// <summary>
            /// work is the only member of a ...Rep class in this namespace typed with another class
            /// from here rather than Object, string or int.
            /// </summary>
            public WorkList work { get; set; }
        }

        /// <summary>
        /// The synchronous reply carries the file and trace directly, whereas ApifmtPostWorkRep
        /// carries only an idreq.
        /// </summary>
        public class ApifmtPostWorkSyncRep : IApifmtPostWorkSyncRep
        {
            public string file { get; set; }
            public string trace { get; set; }
        }

        /// <summary>
        /// Holds only idreq; file and trace are carried instead by the sync reply and by
        /// ApifmtFollowWorkRep.
        /// </summary>
        public class ApifmtPostWorkRep : IApifmtPostWorkRep
        {
            public string idreq { get; set; }
        }

        public class ApifmtFollowWorkRep : IApifmtFollowWorkRep
        {
            public string file { get; set; }
            /// <summary>
            /// status is a plain int starting at 0, and no meaning for its values is defined here.
            /// </summary>
            public int status { get; set; }
            public string message { get; set; }
            public string trace { get; set; }
        }

        public class PwdInfosRep : IPwdInfosRep
        {
            public Object pwd { get; set; }
        }

        public class ConnectionStringRep : IConnectionStringRep
        {
           public string connectionstring { get; set; }
        }

        /// <summary>
        /// User mixes String/string and Boolean/bool, which are the same types, so the spelling
        /// changes nothing.
        /// </summary>
        public class User : IUser
        {
            public String name { get; set; }
            public String description { get; set; }
            public int securitylevel { get; set; }
            public String lang { get; set; }
            public string email { get; set; }
            /// <summary>
            /// authenticationtype is an int with no enum, so its values carry no meaning in this
            /// class.
            /// </summary>
            public int authenticationtype { get; set; }
            public bool authenticatex509 { get; set; }
            /// <summary>
            /// Dates and times are held as strings, and no format is imposed here.
            /// </summary>
            public String validtilldate { get; set; }
            public bool active { get; set; }
            public String lastactionuser { get; set; }
            public Boolean isvirtual { get; set; }
            public Boolean issecurityleveldefined { get; set; }
            public Boolean islanguagedefined { get; set; }
            /// <summary>
            /// Declared Boolean, so this member holds only true or false and reads false when never
            /// set.
            /// </summary>
            public Boolean twofactorauthlevel { get; set; }
            public String tfasecretcodevalid { get; set; }
            /// <summary>
            /// The locked-until moment is split into separate date and time strings, and nothing
            /// here combines or checks them.
            /// </summary>
            public String lockedtilldate { get; set; }
            public String lockedtilltime { get; set; }
            /// <summary>
            /// profiles and sites are Object; the Profile and Site classes below are not referenced
            /// by them directly.
            /// </summary>
            public Object profiles { get; set; }
            public Object sites { get; set; }
        }

        /// <summary>
        /// Profile and Site declare the same five members but are separate types with no shared
        /// base, so code handling both must treat them separately.
        /// </summary>
        public class Profile : IProfile
        {
            public String name { get; set; }
            public String description { get; set; }
            public int type { get; set; }
            public bool active { get; set; }
            public String lastactionuser { get; set; }
        }

        public class Site : ISite
        {
            public String name { get; set; }
            public String description { get; set; }
            public int type { get; set; }
            public bool active { get; set; }
            public String lastactionuser { get; set; }
        }

        public class ApifmtProjectType : IApifmtProjectType
        {
            public int code { get; set; }
            public string desc { get; set; }
        }

        public class ApifmtFamily : IApifmtFamily
        {
            public int id { get; set; }
            public string name { get; set; }
            public string desc { get; set; }
            public FamilyType type { get; set; }
        }

        /// <summary>
        /// licence here is an int, as in ProjectList, and reads 0 when never set.
        /// </summary>
        public class ApifmtFormat : IApifmtFormat
        {
            public int id { get; set; }
            public string name { get; set; }
            public string desc { get; set; }
            public int licence { get; set; }
        }

        /// <summary>
        /// input and output are ints with no enum attached, so their values are not interpreted
        /// here.
        /// </summary>
        public class Table : ITable
        {
            public int id { get; set; }
            public string name { get; set; }
            public string description { get; set; }
            public int input { get; set; }
            public int output { get; set; }
            public string lastactionuser { get; set; }
        }

        /// <summary>
        /// right defaults to false, so a FuncRight created without setting it reads as denied.
        /// </summary>
        public class FuncRight : IFuncRight
        {
            public string function { get; set; }
            public bool right { get; set; }
        }

        /// <summary>
        /// All four members are strings, including enddate, so a license's end date is not parsed
        /// or compared here.
        /// </summary>
        public class License : ILicense
        {
            public string product { get; set; }
            public string customer { get; set; }
            public string enddate { get; set; }
            public string key { get; set; }
        }

        public class Product : IProduct
        {
            public string product { get; set; }
            public string name { get; set; }
        }

        public class Feature : IFeature
        {
            public string id { get; set; }
            public string description { get; set; }
            public string value { get; set; }
        }

        /// <summary>
        /// Int members start at -1 so that a member never assigned can be told apart from an
        /// explicit 0. The b-prefixed members are ints, so they too can hold -1 as well as a false
        /// or true value. String members start as null.
        /// </summary>
        public class DataParamsUpdateLDAP : IDataParamsUpdateLDAP
        {
            /// <summary>
            /// Like the other int members this one starts at -1, so an unset flag differs from an
            /// explicit 0.
            /// </summary>
            public int bUseCustomLDAPServer { get; set; } = -1;
            /// <summary>
            /// String settings such as the host start as null, which differs from an empty string
            /// that was set on purpose.
            /// </summary>
            public string sCustomLDAPServerHost { get; set; }
            public int iCustomLDAPServerPort { get; set; } = -1;
            public int bCustomLDAPServerUseSSL { get; set; } = -1;
            public int iCustomLDAPServerCredentialsType { get; set; } = -1;
            public string sCustomLDAPServerBindDN { get; set; }
            public string sCustomLDAPServerBindPassword { get; set; }
            public string sCustomLDAPServerBaseDN { get; set; }
            public string sCustomLDAPServerUserIDName { get; set; }
            public string sCustomLDAPServerUserObjectClass { get; set; }
            public string sCustomLDAPServerGroupObjectClass { get; set; }
            public string sCustomLDAPServerGroupMemberAttribute { get; set; }
            /// <summary>
            /// The secondary-server block repeats host, port, SSL, credentials type, bind DN and
            /// bind password from the custom block, but has no base DN, user ID or object-class
            /// members.
            /// </summary>
            public int bUseSecondaryLDAPServer { get; set; } = -1;
            public string sSecondaryLDAPServerHost { get; set; }
            public int iSecondaryLDAPServerPort { get; set; } = -1;
            public int bSecondaryLDAPServerUseSSL { get; set; } = -1;
            public int iSecondaryLDAPServerCredentialsType { get; set; } = -1;
            public string sSecondaryLDAPServerBindDN { get; set; }
            public string sSecondaryLDAPServerBindPassword { get; set; }
        }

        /// <summary>
        /// Every int member starts at -1. sAccountsDefaultPassword starts as null.
        /// </summary>
        public class DataParamsUpdatePassword : IDataParamsUpdatePassword
        {
            public int bTrustedConnection { get; set; } = -1;
            public int iAccountsMinDigitsInPassword { get; set; } = -1;
            public int iAccountsMinCapLettersInPassword { get; set; } = -1;
            public int iAccountsMinPasswordLength { get; set; } = -1;
            public int iAccountsCheckPasswordsHistoryLength { get; set; } = -1;
            public int bAccountsCheckPasswordsDifferFromUserName { get; set; } = -1;
            public int iAccountsDefaultPasswordValidityPeriodType { get; set; } = -1;
            public int iAccountsDefaultPasswordValidityPeriodCount { get; set; } = -1;
            public int iAccountsPasswordValidityPeriodType { get; set; } = -1;
            public int iAccountsPasswordValidityPeriodCount { get; set; } = -1;
            public int iAccountsLockoutAfterAttemtsCount { get; set; } = -1;
            public int iAccountsLockoutPeriodType { get; set; } = -1;
            public int iAccountsLockoutPeriodCount { get; set; } = -1;
            /// <summary>
            /// The only string member here, so it alone reads null when unset instead of -1.
            /// </summary>
            public string sAccountsDefaultPassword { get; set; }
        }

        /// <summary>
        /// All members start at -1.
        /// </summary>
        public class DataParamsUpdateSecure : IDataParamsUpdateSecure
        {
            public int iSecureAuthenticationCheckCRLMode { get; set; } = -1;
            public int iSecureAuthenticationCheckCRLFlag { get; set; } = -1;
            public int bSecureAuthenticationCheckCertificateSignature { get; set; } = -1;
            public int bSecureAuthenticationCheckCertificateDates { get; set; } = -1;
            public int iSecureAuthenticationPurgePeriod { get; set; } = -1;
        }

        /// <summary>
        /// These flags are real bools with no sentinel, so a flag that was never set reads false,
        /// the same as one set to false.
        /// </summary>
        public class DataParamsUpdateSageID : IDataParamsUpdateSageID
        {
            /// <summary>
            /// With no initializer this flag reads false until set, and the string members read
            /// null.
            /// </summary>
            public bool bSageIDEnabled { get; set; }
            public string sSageIDCertificate { get; set; }
            public string sSageIDCertificatePassword { get; set; }
            public string sSageIDCertificateName { get; set; }
            public bool bSageIDUseProductionEnvironment { get; set; }
            public string sSageIDEncryptionKey { get; set; }
            public string sSageIDIV { get; set; }
            public string sSageIDFCSClientID { get; set; }
            public string sSageIDFCSScope { get; set; }
        }

        /// <summary>
        /// As with the SageID settings, bEnabled reads false when never set.
        /// </summary>
        public class DataParamsUpdateSAML : IDataParamsUpdateSAML
        {
            public bool bEnabled { get; set; }
            public string sIdProvSsoUrl { get; set; }
            public string sIdProvIdent { get; set; }
            public string sSrvProvIdent { get; set; }
            public string sMetaData { get; set; }
            public string sCookie { get; set; }
            public string sCertificate { get; set; }
            public string sCertificateName { get; set; }
        }

        public class DataParamsUpdateActivation : IDataParamsUpdateActivation
        {
            /// <summary>
            /// The activation and four-eyes members start at -1.
            /// </summary>
            public int bUsersEnabled { get; set; } = -1;
            public int bSitesEnabled { get; set; } = -1;
            public int bProfilesEnabled { get; set; } = -1;
            public int bBlacklistEnabled { get; set; } = -1;
            public int bWhitelistEnabled { get; set; } = -1;
            public int bFourEyesUsersEnabled { get; set; } = -1;
            public int bFourEyesSitesEnabled { get; set; } = -1;
            public int bFourEyesProfilesEnabled { get; set; } = -1;
            public int bFourEyesParamsEnabled { get; set; } = -1;
            public int bFourEyesConceptionEnabled { get; set; } = -1;
            public int bFourEyesCorrespondancesEnabled { get; set; } = -1;
            public int bFourEyesBlacklistEnabled { get; set; } = -1;
            public int bFourEyesWhitelistEnabled { get; set; } = -1;
            /// <summary>
            /// The iInactive counters have no initializer and start at 0, so an unset counter looks
            /// the same as an explicit 0.
            /// </summary>
            public int iInactiveUsers { get; set; }
            /// <summary>
            /// These counters, like iInactiveUsers, read 0 when never set.
            /// </summary>
            public int iInactiveSites { get; set; }
            public int iInactiveProfiles { get; set; }
            public int iInactiveBlacklist { get; set; }
            public int iInactiveWhitelist { get; set; }
        }

        public class ProductList : IProductList
        {
            /// <summary>
            /// ProductList has both an int id and a string code; which identifies a product depends
            /// on the caller.
            /// </summary>
            public int id { get; set; }
            public string code { get; set; }
            public string name { get; set; }
            public int nbrproject { get; set; }
        }

        public class UserInfosRep : IUserInfosRep
        {
            public Object user { get; set; }
            public Object rules { get; set; }
        }

        /// <summary>
        /// Unlike the DataParamsUpdate classes, the flags here are real bools and the counts have
        /// no -1 initial value. Every member holds an ordinary value.
        /// </summary>
        public class UserInfosRules : IUserInfosRules
        {
            public int iAccountsMinDigitsInPassword { get; set; }
            public int iAccountsMinCapLettersInPassword { get; set; }
            public int iAccountsMinPasswordLength { get; set; }
            public int iAccountsCheckPasswordsHistoryLength { get; set; }
            public bool bAccountsCheckPasswordsDifferFromUserName { get; set; }
            public string sAccountsDefaultPassword { get; set; }
            public bool bUseCustomLDAPServer { get; set; }
            public bool bSageIDEnabled { get; set; }
            public bool bSAMLEnabled { get; set; }
            /// <summary>
            /// bSAMLUseMail has no counterpart in DataParamsUpdateSAML, which carries only bEnabled
            /// as a SAML flag.
            /// </summary>
            public bool bSAMLUseMail { get; set; }
            public bool bActivateUsers { get; set; }
            public bool bActivateSites { get; set; }
            public bool bActivateProfiles { get; set; }
            public bool bActivateBlacklist { get; set; }
            public bool bActivateWhitelist { get; set; }
            public bool bFourEyesUsers { get; set; }
            public bool bFourEyesSites { get; set; }
            public bool bFourEyesProfiles { get; set; }
            public bool bFourEyesParams { get; set; }
            public bool bFourEyesConception { get; set; }
            public bool bFourEyesCorrespondances { get; set; }
            public bool bFourEyesBlacklist { get; set; }
            public bool bFourEyesWhitelist { get; set; }
        }

        public class UmDataVersionRep : IUmDataVersionRep
        {
            /// <summary>
            /// dataversion is a plain int, so a reply that never set it reads 0.
            /// </summary>
            public int dataversion { get; set; }
        }

        public class OdbcTextSeparatorRep : IOdbcTextSeparatorRep
        {
            public string separator { get; set; }
        }

        public class UmFeaturesProductKeyRep : IUmFeaturesProductKeyRep
        {
            public string featuresproductkey { get; set; }
        }

        public class ProductRightsRep : IProductRightsRep
        {
            /// <summary>
            /// Same single Object member as FunctionRightsRep, declared as a distinct type with its
            /// own interface.
            /// </summary>
            public Object functions { get; set; }
        }
    }
}
