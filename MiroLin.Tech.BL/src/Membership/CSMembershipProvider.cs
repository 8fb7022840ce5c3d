namespace MiroLin.Tech.BL.Membership
{
    /// <summary>
    /// The provider the web.config names when the passwords are kept by the sign-in service rather than here:
    /// the user card then shows no password fields.
    /// </summary>
    public class CSMembershipProvider : NNMembershipProvider
    {
    }
}
