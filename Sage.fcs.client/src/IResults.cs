// Written from their callers (ResultsPublic.cs): the COM interfaces the public result classes declare; no code
// reads the results through them, so they carry no members here.
namespace Sage.fcs.client
{
    /// <summary>
    /// Each interface here has no members, so a result class that implements one takes on no
    /// duties. A member added to an interface must be written in every class that implements it.
    /// </summary>
    public interface IApifmtFamily { }
    public interface IApifmtFamilyListRep { }
    public interface IApifmtFollowWorkRep { }
    public interface IApifmtFormat { }
    public interface IApifmtFormatListRep { }
    public interface IApifmtPostWorkRep { }
    public interface IApifmtPostWorkSyncRep { }
    public interface IApifmtProductListRep { }
    public interface IApifmtProjectType { }
    public interface IApifmtWorkDataRep { }
    public interface IApifmtWorkType { }
    /// <summary>
    /// None of these interfaces exposes data. A caller holding only the interface cannot read any
    /// field.
    /// </summary>
    public interface IConnectionStringRep { }
    public interface IFeature { }
    public interface IFuncRight { }
    public interface IFunctionRightsRep { }
    public interface ILicense { }
    public interface ILicenseCreateRep { }
    public interface ILicenseDetailsRep { }
    public interface ILicenseListRep { }
    public interface IOdbcTextSeparatorRep { }
    public interface IPasswordRep { }
    public interface IProduct { }
    public interface IProductList { }
    public interface IProductRightsRep { }
    public interface IProfileListRep { }
    public interface IProjectListRep { }
    public interface IPwdInfosRep { }
    public interface ISecretCodeRep { }
    public interface ITask { }
    public interface ITranscoTableListRep { }
    public interface IUmDataVersionRep { }
    public interface IUmFeaturesProductKeyRep { }
    public interface IUserInfosRep { }
    public interface IUserListRep { }
    public interface IVerifCodeRep { }
    public interface IWorkListRep { }
    /// <summary>
    /// The example program casts WorkgroupList()'s object to the WorkgroupListRep class to read
    /// selectedworkgroup and workgroups, because this interface gives it nothing to read.
    /// </summary>
    public interface IWorkgroupListRep { }
}
