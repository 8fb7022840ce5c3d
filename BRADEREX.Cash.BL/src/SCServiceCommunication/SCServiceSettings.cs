/*
 * Holds constant path parts, request parameters and header names for the service calls, and
 * exposes credentials and service paths that are read lazily and cached per instance. Each
 * property reads its source on first access and then keeps the value, so later changes to the
 * authentication data or settings are not seen by an instance that has already read them. Because
 * ??= only stores non-null results, a string property keeps re-reading its source for as long as
 * that source returns null.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using System;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    internal class SCServiceSettings
    {
        internal const string SCDTServicePathPart = "DTSPAY";
        internal const string SCAServicePramMode = "STANDARD_AUTH";
        internal const string SCAServicePramOrigin = "SXA";
        internal const string SCDTServicePostTrnMode = "APPLICANT";
        internal const string SCAServiceLoginMethod = "login";
        internal const string SCDTServicePramOrigin = "SXA";
        internal const string SCDTServiceReqHeaderSageAuth = "SageAuth";
        internal const string SCDTServiceReqHeaderSageUser = "SageUser";
        internal const string SCDTServiceReqHeaderSageWkGrp = "SageWkGrp";
    
        private bool? _isOverrideDefault;
        private string _userName;
        private string _password;
        private string _workgroup;
        private string _scaServicePath;
        private string _scDTServicePath;

        /// <summary>
        /// The nullable backing field lets the first value read, true or false, be cached; null
        /// only means it has not been read yet.
        /// </summary>
        internal bool IsOverrideDefault => (_isOverrideDefault ??= DTSServiceAuthData.AuthanticationData.IsOverrideDefault).Value;

        internal string XCSUserName => _userName ??= DTSServiceAuthData.AuthanticationData.User;
        internal string XCSUserPassword => _password ??= DTSServiceAuthData.GetPassword();
        internal string XCSPayFormatWorkgroup => _workgroup ??= DTSServiceAuthData.AuthanticationData.Workgroup;
        internal string SCAServicePath => _scaServicePath ??= IocContainer.Get<CashXCSCfgSCAServicePathSettings>().Value;
        internal string SCDTServicePath => _scDTServicePath ??= GetDTServicePath(IocContainer.Get<CashXCSCfgSCDTServicePathSettings>().Value);

        /// <summary>
        /// Appends the path part unless it already appears after the first character. For example,
        /// "svc/api" becomes "svc/api/DTSPAY" and "svc/DTSPAY/v1" stays as it is. A setting that
        /// starts with the part gets it appended again, and a null setting yields "/DTSPAY".
        /// </summary>
        private static string GetDTServicePath(string setting) =>
            setting?.IndexOf(SCDTServicePathPart, StringComparison.InvariantCulture) > 0
                ? setting
                : $"{setting}/{SCDTServicePathPart}";
    }
}
