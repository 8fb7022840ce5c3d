// Written from its callers (ISageFcsClient, SageFcsClientLoginForm): the COM entry point; each call goes to the
// request builder with the server address (SCAS sign-in, SCPS settings, SCDTS conversions) the settings give.
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace Sage.fcs.client
{
    /// <summary>
    /// ClassInterfaceType.None means COM clients reach this class only through the ISageFcsClient
    /// members.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class SageFcsClient : ISageFcsClient
    {
        SageFcsClientRequestBuilder m_oBuilder = new SageFcsClientRequestBuilder();
        Tools m_oTools = new Tools();
        /// <summary>
        /// These three properties are worked out on every use from m_oTools. After SetConfigFile
        /// swaps the tools, the next call already goes to the new addresses.
        /// </summary>
        string Scas => m_oTools.getSCASServer_URL();
        string Scps => m_oTools.getSCPSServer_URL();
        string Scdts => m_oTools.getSCDTSServer_URL();

        /// <summary>
        /// The session lives in the builder, not here. Reading and writing Token pass through to
        /// it, and the setter casts, so only a Token or null is accepted.
        /// </summary>
        public object Token { get => m_oBuilder.Token; set => m_oBuilder.Token = (Token)value; }
        public object WorkgroupList() => m_oBuilder.WorkGroupList(Scas);
        public void DoLogin(object p_oReq)
        {
            LoginReq l_oReq = (LoginReq)p_oReq;
            // If the builder throws, as on a refused sign-in, the next line never runs and Token
            // keeps its earlier value.
            Public.LoginRep l_oRep = m_oBuilder.DoLogin(Scas, l_oReq);
            // User and workgroup come from the request, not the reply.
            Token = new Token { SageAuth = l_oRep.authorization, SageUsr = l_oReq.user, SageWkGrp = l_oReq.workgroup };
        }
        public void CheckSession() => m_oBuilder.CheckSession(Scas);
        public void CheckUser(object p_oReq) => m_oBuilder.CheckUser(Scas, (CheckUserReq)p_oReq);
        public void Disconnect() => m_oBuilder.Disconnect(Scas);
        public void DoLoginForm(LoginProductID product, string version, string component, LanguageID language)
        {
            // The enum's number indexes this array: 0 gives "fr", 1 "en", up to 7 "ca". Any other
            // value throws IndexOutOfRangeException. The culture stays on the calling thread after
            // the dialog closes.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(new[] { "fr", "en", "es", "de", "it", "pt", "pl", "ca" }[(int)language]);
            // ShowDialog blocks until the form closes. The example program reads Token afterwards
            // to learn whether the sign-in worked.
            using (SageFcsClientLoginForm l_oForm = new SageFcsClientLoginForm(product, null, version, component, this))
                l_oForm.ShowDialog();
        }
        public void DoLoginService(object p_oReq) => m_oBuilder.DoLoginService(Scas, (DoLoginServiceReq)p_oReq);
        public void PasswordUpdatingByActionForm() => m_oBuilder.PasswordUpdatingByActionForm();
        public void PasswordUpdatingByAction(object p_oReq) => m_oBuilder.PasswordUpdatingByAction((PasswordReqByAction)p_oReq);
        public object ProjectList(object p_oReq) => m_oBuilder.ProjectList(Scdts, (ProjectListReq)p_oReq);
        public object WorkList(object p_oReq) => m_oBuilder.WorkList(Scdts, (WorkListReq)p_oReq);
        public object UserList(object p_oReq) => m_oBuilder.UserList(Scps, (UserListReq)p_oReq);
        public object UserInfos(object p_oReq) => m_oBuilder.UserInfos(Scps, (DataUserInfosReq)p_oReq);
        public void RefreshToken() => m_oBuilder.RefreshToken(Scas);
        public object TranscoTableList() => m_oBuilder.TranscoTableList(Scps);
        public object ProfileList() => m_oBuilder.ProfileList(Scps);
        public object FormatList() => m_oBuilder.FormatList(Scdts);
        public object FamilyList() => m_oBuilder.FamilyList(Scdts);
        public object ProductList() => m_oBuilder.ProductList(Scdts);
        public object FunctionRights(object p_oReq) => m_oBuilder.FunctionRights(Scas, (FunctionRightsReq)p_oReq);
        public object PwdInfos() => m_oBuilder.PwdInfos(Scps);
        public object LicenseDetails(object p_oReq) => m_oBuilder.LicenseDetails(Scps, (LicenseDetailsReq)p_oReq);
        public object LicenseList() => m_oBuilder.LicenseList(Scps);
        public void LicenseCreateForm() => m_oBuilder.LicenseCreateForm();
        public void LicenseMigrate(object p_oReq) => m_oBuilder.LicenseMigrate(Scps, (LisenceMigrateReq)p_oReq);
        public object ConnectionString(object p_oReq) => m_oBuilder.ConnectionString(Scps, (ConnectionStringReqPub)p_oReq);
        public object UmDataVersion() => m_oBuilder.UmDataVersion(Scps);
        public object UmFeaturesProductKey(object p_oReq) => m_oBuilder.UmFeaturesProductKey(Scps, (UmFeaturesProductKeyReqPub)p_oReq);
        public object ProductRights(object p_oReq) => m_oBuilder.ProductRights(Scas, (ProductRightsReq)p_oReq);
        public void ImpStmt(object p_oReq) => m_oBuilder.ImpStmt(Scdts, (ImportStmtReq)p_oReq);
        public object WorkExec(object p_oReq) => m_oBuilder.WorkExec(Scdts, (WorkExecReq)p_oReq);
        public object GenericWorkExec(object p_oReq) => m_oBuilder.GenericWorkExec(Scdts, (GenericWorkExecReq)p_oReq);
        public object OdbcTextSeparator() => m_oBuilder.OdbcTextSeparator(Scdts);
        // The settings are read when the tools and builder are made, so both are made anew from the saved file.
        public void SetConfigFile(object p_oReq)
        {
            // The settings are saved through the current builder first. If saving throws, neither
            // the tools nor the builder are replaced.
            m_oBuilder.SetConfigFile((ConfigFileReq)p_oReq);
            m_oTools = new Tools();
            // The old builder's Token is copied into the new builder, so an open session survives
            // the address change.
            m_oBuilder = new SageFcsClientRequestBuilder { Token = m_oBuilder.Token };
        }
    }
}
