// Written from their callers (SageFcsClientRequestBuilder, ISageFcsClient): the request objects, the session token
// and the work results the client serializes or hands back; public members keep the JSON names the server reads.
using System.Runtime.InteropServices;

namespace Sage.fcs.client
{
    /// <summary>
    /// SageFcsClient.DoLogin fills this. SageAuth comes from the login reply's authorization, and
    /// SageUsr and SageWkGrp are copied from the LoginReq. The client's Token setter casts to this
    /// class, so a value of any other type throws InvalidCastException.
    /// </summary>
    public class Token { public string SageAuth { get; set; } public string SageUsr { get; set; } public string SageWkGrp { get; set; } }

    [ComVisible(true)]
    public class LoginReq : ILoginReq
    {
        /// <summary>
        /// mode is a LoginMode enum here, but a string in LoginReqInt.
        /// </summary>
        public LoginMode mode { get; set; }
        public string workgroup { get; set; }
        public string user { get; set; }
        public string password { get; set; }
        public string certificatebase64 { get; set; }
        public string challengerawbase64 { get; set; }
        public string challengesignedhex { get; set; }
    }

    /// <summary>
    /// Internal form of LoginReq with every field a string. It also has pwdcryptype, which the
    /// public request lacks.
    /// </summary>
    internal class LoginReqInt { public string mode, workgroup, user, password, pwdcryptype, certificatebase64, challengerawbase64, challengesignedhex; }
    public class VerifCodeReq { public string code; }
    /// <summary>
    /// One public request, with three internal shapes. FunctionRightsReqInt holds only the
    /// functions, and the other two add a user or a profile name.
    /// </summary>
    public class FunctionRightsReq { public FunctionRightsLevel level; public string code; public string[] functions; }
    internal class FunctionRightsReqInt { public string[] functions; }
    internal class FunctionRightsByUserReqInt { public string[] functions; public string user; }
    internal class FunctionRightsByProfileReqInt { public string[] functions; public string profile; }
    /// <summary>
    /// productrightsid is a ProductRights enum here and a string in the two internal shapes. The
    /// by-user shape adds the user.
    /// </summary>
    public class ProductRightsReq { public ProductRightsLevel level; public string code; public ProductRights productrightsid; }
    internal class ProductRightsReqInt { public string productrightsid; }
    internal class ProductRightsByUserReqInt { public string user, productrightsid; }
    public class PasswordReq { public string workgroup, user, old_password, new_password; }
    public class PasswordReqByAction { public string old_password, new_password; }
    public class LicenseDetailsReq { public string product; }
    public class LicenseCreateReq { public string product, customer, key; }
    /// <summary>
    /// SageFcsClient.LicenseMigrate casts to this exact spelling, so the class name and that cast
    /// must change together.
    /// </summary>
    public class LisenceMigrateReq { public LicenseProductID product; public string customername, shortserialnumber; }
    internal class RefreshTokenReq { public string serialnumber, hashalgo, signedtoken; }
    public class CheckUserReq { public string user, password; public bool ctrlpwd; }
    internal class CheckUserReqInt { public string user, password, pwdcryptype; public bool ctrlpwd; }
    public class DoLoginServiceReq { public ServiceName servicename; public string workgroup; }
    /// <summary>
    /// Adds serialnumber, hashalgo and signedservicename to what the caller gives. servicename
    /// changes from the ServiceName enum to a string.
    /// </summary>
    internal class DoLoginServiceReqInt { public string servicename, workgroup, serialnumber, hashalgo, signedservicename; }
    public class DataUserInfosReq { public string user; }
    /// <summary>
    /// Has no fields. SageFcsClient.UserList still casts its argument to this type, so a COM caller
    /// must pass one or null.
    /// </summary>
    public class UserListReq { }
    public class ConnectionStringReqPub { public DatabaseProductID product; public DatabaseOwner type; }
    /// <summary>
    /// Public product and type enums become strings here, and pubkey is added.
    /// </summary>
    internal class ConnectionStringReq { public string product, type, pubkey; }
    public class UmFeaturesProductKeyReqPub { public string productkey; }
    internal class UmFeaturesProductKeyReq { public string productkey; }
    public class ProjectListReq { public string product; }
    public class WorkListReq { public string product, project; }
    internal class ApifmtWorkDataReq { public string product, project, work; }
    internal class PostImpStmtReq { public string origin, entity, bic, format, type, ctrlconti, ctrlinte, file; }
    internal class FollowImpStmtReq { public string idjob, origin; }
    internal class ApifmtFollowWorkReq { public string idreq; }
    internal class ApifmtPostWorkReq
    {
        /// <summary>
        /// Every field is a string, including flags and file paths.
        /// </summary>
        public string product, project, work, cliversion, rptversion, args, file, errfile, fileb00, fileb01, filec00, filec01, fileh00, filetot,
            ebics_partner, updatefile_interlocutor, updatefile_protocolo, updatefile_servicio, updatefile_cliente,
            rptfile, rptlang, rptparam, rptsqlreq, rptreference, visuprepa;
    }
    public class WorkExecRep { public string trace { get; set; } }
    public class GenericWorkExecRep { public string trace { get; set; } }

    [ComVisible(true)]
    public class ImportStmtReq : IImportStmtReq
    {
        public string filepath { get; set; }
        public string origin { get; set; }
        public string entity { get; set; }
        public string bic { get; set; }
        public string format { get; set; }
        public string type { get; set; }
        public string ctrlconti { get; set; }
        public string ctrlinte { get; set; }
    }

    [ComVisible(true)]
    public class WorkExecReq : IWorkExecReq
    {
        /// <summary>
        /// product is the ApifmtProductID enum, not a string as in ProjectListReq and WorkListReq.
        /// </summary>
        public ApifmtProductID product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
        public string parameters { get; set; }
        public bool concatdata { get; set; }
    }

    [ComVisible(true)]
    public class GenericWorkExecReq : IGenericWorkExecReq
    {
        public ApifmtProductID product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
        public string infile { get; set; }
        public string outfile { get; set; }
        public string cmdargs { get; set; }
        public bool concatdata { get; set; }
    }

    /// <summary>
    /// Every setting is a string, even the flag and the numbers. The example passes "true", "900"
    /// and "2".
    /// </summary>
    [ComVisible(true)]
    public class ConfigFileReq : IConfigFileReq
    {
        /// <summary>
        /// The example uses "http" with the https hosts left "". It sets one address for all three
        /// servers.
        /// </summary>
        public string securitylevel { get; set; }
        public string http_servicehost_SCASServer { get; set; }
        public string https_servicehost_SCASServer { get; set; }
        public string http_servicehost_SCDTSServer { get; set; }
        public string https_servicehost_SCDTSServer { get; set; }
        public string http_servicehost_SCPSServer { get; set; }
        public string https_servicehost_SCPSServer { get; set; }
        public string autogeneratecertificate { get; set; }
        public string serialnumber { get; set; }
        public string apifmtresponsetimeout { get; set; }
        public string apifmtbasetimetry { get; set; }
        public string apifmtpdfviewer { get; set; }
        public string apifmtprinter { get; set; }
    }
}
