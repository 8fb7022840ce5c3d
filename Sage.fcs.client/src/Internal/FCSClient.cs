/*
 * Declares the classes that hold JSON replies and nested records for user, project, work, license,
 * rights, parameter and import calls. Each class whose name ends in Rep carries an Erreur error
 * member alongside its payload. Some classes use public fields and others auto-properties. Member
 * names are lowercase to match payload keys, so renaming one changes which key it binds to under
 * name-based serialization. Unassigned reference members stay null, not empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.fcs.client.Public;

namespace Sage.fcs.client.Internal
{
    #region Json helpers objects
    /// <summary>
    /// Dates and the lock time are plain strings, so nothing is parsed at binding.
    /// twofactorauthlevel is a bool and holds only on or off. If the profiles and sites arrays are
    /// absent they stay null.
    /// </summary>
    class User
    {
        public string name { get; set; }
        public string description { get; set; }
        public Int32 securitylevel { get; set; }
        public string lang { get; set; }
        public string email { get; set; }
        public Int32 authenticationtype { get; set; }
        public bool authenticatex509 { get; set; }
        public string validtilldate { get; set; }
        public bool active { get; set; }
        public string lastactionuser { get; set; }
        public bool isvirtual { get; set; }
        public bool issecurityleveldefined { get; set; }
        public bool islanguagedefined { get; set; }
        public bool twofactorauthlevel { get; set; }
        public string tfasecretcodevalid { get; set; }
        public string lockedtilldate { get; set; }
        public string lockedtilltime { get; set; }

        public Profile[] profiles { get; set; }
        public Site[] sites { get; set; }
    }

    class ProjectListRep
    {
        public Erreur error { get; set; }
        public List<ProjectList> projects { get; set; }
    }

    /// <summary>
    /// Carries the full workgroups array together with the single selectedworkgroup name.
    /// </summary>
    class WorkgroupListRep
    {
        public Erreur error { get; set; }
        public string selectedworkgroup { get; set; }
        public string[] workgroups { get; set; }
    }

    class WorkListRep
    {
        public Erreur error { get; set; }
        public List<WorkList> works { get; set; }
    }

    /// <summary>
    /// Uses public fields rather than properties, as do several later reply classes.
    /// </summary>
    class TranscoTableListRep
    {
        public Erreur error;

        public List<Table> tables;
    }

    class ProfileListRep
    {
        public Erreur error;

        public Profile[] profiles;
    }

    class ApifmtFormatListRep
    {
        public Erreur error { get; set; }
        public List<ApifmtFormat> formats { get; set; }
    }

    class ApifmtFamilyListRep
    {
        public Erreur error { get; set; }
        public List<ApifmtFamily> families { get; set; }
    }

    /// <summary>
    /// Shared by ApifmtFamilyListRep and by the family member of ProjectList, so a change here
    /// affects both.
    /// </summary>
    class ApifmtFamily
    {
        public Int32 id { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
    }

    class ApifmtProductListRep
    {
        public Erreur error { get; set; }
        public List<ProductList> products { get; set; }
    }

    /// <summary>
    /// Returns the two-factor secret twice: as a code string and as a QR-code string.
    /// </summary>
    class SecretCodeRep
    {
        public Erreur error;
        public string secretcode;
        public string secretqrcode;
    }

    class FunctionRightsRep
    {
        public Erreur error;

        public List<FuncRight> functions;
    }

    /// <summary>
    /// The licenses and products lists are independent members. Nothing here ties an entry in one
    /// to an entry in the other.
    /// </summary>
    class LicenseListRep
    {
        public Erreur error;
        public List<License> licenses;
        public List<Product> products;
    }

    class LicenseDetailsRep
    {
        public Erreur error;
        public List<Feature> features;
    }

    class LicenseCreateRep
    {
        public Erreur error;
        public string enddate;
    }

    /// <summary>
    /// Holds a result file and trace in one reply. ApifmtPostWorkRep returns only an idreq string,
    /// and ApifmtFollowWorkRep adds an int status and a message.
    /// </summary>
    class ApifmtPostWorkSyncRep
    {
        public Erreur error;
        public string file;
        public string trace;
    }

    class ApifmtPostWorkRep
    {
        public Erreur error { get; set; }
        public string idreq { get; set; }
    }

    class ApifmtFollowWorkRep
    {
        public Erreur error { get; set; }
        public string file { get; set; }
        public int status { get; set; }
        public string message { get; set; }
        public string trace { get; set; }
    }

    /// <summary>
    /// Six parameter groups, each paired with a lastactionuser_ string named after it: saml,
    /// sageid, sec, ldap, pwd and activation.
    /// </summary>
    class ParamsInfosRep
    {
        public DataParamsUpdateSAML saml;
        public DataParamsUpdateSageID sageid;
        public DataParamsUpdateSecure sec;
        public DataParamsUpdateLDAP ldap;
        public DataParamsUpdatePassword pwd;
        public DataParamsUpdateActivation activation;
        public string lastactionuser_saml;
        public string lastactionuser_sageid;
        public string lastactionuser_sec;
        public string lastactionuser_ldap;
        public string lastactionuser_pwd;
        public string lastactionuser_activation;
        public Erreur error;
    }

    class ConnectionStringRep
    {
        public Erreur error;
        public string sConnectionString;
    }

    class ProjectList
    {
        public string code { get; set; }
        public string name { get; set; }
        public List<ApifmtProjectType> types { get; set; }
        public Int32 licence { get; set; }
        public ApifmtFamily family { get; set; }
        public ApifmtFormat format { get; set; }
        public int nbrwork { get; set; }
        public int productid { get; set; }
    }

    /// <summary>
    /// This is the only public class here, while its neighbours are internal by default.
    /// ApifmtWorkDataRep embeds it as work.
    /// </summary>
    public class WorkList
    {
        public string code { get; set; }
        public string name { get; set; }
        public string version { get; set; }
        public List<ApifmtWorkType> types { get; set; }
        public List<Task> tasks { get; set; }
    }

    class UserInfosRep
    {
        public Erreur error;
        public User user;
        public UserInfosRules rules;
    }

    /// <summary>
    /// Carries the same cryptednewtoken field as DoLoginServiceRep.
    /// </summary>
    class RefreshTokenRep
    {
        public Erreur error;
        public string cryptednewtoken;
    }

    class CheckUserRep
    {
        public Erreur error;
    }

    class DoLoginServiceRep
    {
        public Erreur error;
        public string cryptednewtoken;
    }

    class ApifmtWorkDataRep
    {
        public Erreur error;

        public WorkList work;
    }

    class UmDataVersionRep
    {
        public Erreur error;
        public int dataversion;
    }

    class ImportStmtRep
    {
        public Erreur error;
        public string idjob;
    }

    /// <summary>
    /// Repeats the idjob field name used by ImportStmtRep and adds a result file and message.
    /// </summary>
    class BsFollowImportRep
    {
        public string idjob;
        public Erreur error;
        public string file;
        public string message;
    }

    class UmFeaturesProductKeyRep
    {
        public Erreur error;
        public string featuresproductkey;
    }

    class ProductRightsRep
    {
        public Erreur error;

        public List<FuncRight> functions;
    }

    #endregion Json helpers objects
}
