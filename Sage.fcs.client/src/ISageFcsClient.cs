/*
 * Defines the enums shared by the client and the COM dispatch interface through which callers
 * drive it. LoginMode is the type of the login request's mode property, and the other enums are
 * named integer sets. Every request argument, and most results, are typed object. COM callers can
 * therefore pass any variant, and the interface checks no argument types itself.
 */
using Sage.fcs.client.Public;
using System;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;

namespace Sage.fcs.client
{
    /// <summary>
    /// Values are set explicitly. A COM caller sees only the integer, so renumbering would break
    /// callers that pass raw numbers.
    /// </summary>
    public enum LoginMode
    {
        SAMLV2_AUTH = 0,
        STRONG_AUTH = 1,
        STANDARD_AUTH = 2
    };

    public enum LoginProductID
    {
        XCS = 0,
        XBE = 1,
        XBESign = 2,
        U2 = 3,
        U2Sign = 4,
        U2Com = 5,
    };

    public enum LanguageID
    {
        French = 0,
        English = 1,
        Spanish = 2,
        German = 3,
        Italian = 4,
        Portuguese = 5,
        Polish = 6,
        Catalan = 7
    };


    /// <summary>
    /// With no explicit values, members number from zero in declaration order: XRTCOM is 0 and SXT
    /// is 11. Inserting or reordering a member shifts every later value.
    /// </summary>
    public enum ServiceName
    {
        XRTCOM,
        XRTSIGN,
        SRA,
        RAPI,
        P5CWEB,
        P5COM,
        P5CAUT,
        XSMONITOR,
        BCPCOMM,
        COMSIGNAPI,
        SXA,
        SXT,
    };

    /// <summary>
    /// Values are sparse and explicit, so do not treat them as contiguous or as array indexes.
    /// </summary>
    public enum ProductRights
    {
        SAGE_XRT_TREASURY_SIGNATURE = 400,
        SAGE_XRT_TREASURY_COMMUNICATION = 440,
        SAGE_XRT_COMMON_SERVICES = 600,
        SAGE_XRT_BUSINESS_EXCHANGE = 1000,
        SAGE_XRT_TREASURY = 3000,
        SAGE_XRT_FUNCTIONAL_SERVICE = 6000
    };

    public enum ProductRightsLevel
    {
        CURRENTUSER = 0,
        USER = 1
    };

    public enum LicenseProductID
    {
        FORMATS = 0,
        U2 = 1,
        PDS = 2,
        BCP = 3,
        CONVERTERS = 4,
        SXA = 5
    };

    public enum SchemaProductID
    {
        BCP = 0,
        PDS = 1,
        UN2 = 2,
        XBE = 3,
        NEXT = 4
    };


    /// <summary>
    /// Interface C#, interface avec le COM
    /// </summary>
    [
    ComVisible(true),
    Guid("B728DAA3-4277-4E3F-874B-5C06E58E0435"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface ISageFcsClient
    {
        /// <summary>
        /// Typed object, so callers read and write the token as a variant; its concrete type is
        /// left to the implementation.
        /// </summary>
        object Token { get; set; }

        object WorkgroupList();

        void DoLogin(object p_oReq);

        void CheckSession();

        void CheckUser(object p_oReq);

        void Disconnect();

        void DoLoginForm(LoginProductID product, string version, string component, LanguageID language);

        void DoLoginService(object p_oReq);

        void PasswordUpdatingByActionForm();

        void PasswordUpdatingByAction(object p_oReq);

        /// <summary>
        /// Both the request and the result are object. This signature does not set the concrete
        /// types expected, so a mismatched argument is not caught at the COM boundary.
        /// </summary>
        object ProjectList(object p_oReq);

        object WorkList(object p_oReq);

        object UserList(object p_oReq);

        object UserInfos(object p_oReq);

        void RefreshToken();

        object TranscoTableList();

        object ProfileList();

        object FormatList();

        object FamilyList();

        object ProductList();

        object FunctionRights(object p_oReq);

        object PwdInfos();

        object LicenseDetails(object p_oReq);

        object LicenseList();

        void LicenseCreateForm();

        void LicenseMigrate(object p_oReq);

        object ConnectionString(object p_oReq);

        object UmDataVersion();

        object UmFeaturesProductKey(object p_oReq);

        object ProductRights(object p_oReq);

        void ImpStmt(object p_oReq);

        object WorkExec(object p_oReq);

        object GenericWorkExec(object p_oReq);

        object OdbcTextSeparator();

        void SetConfigFile(object p_oReq);
    }
}
