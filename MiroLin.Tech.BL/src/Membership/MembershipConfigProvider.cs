namespace MiroLin.Tech.BL.Membership
{
    /// <summary>Password rules of the configured membership provider.</summary>
    public static class MembershipConfigProvider
    {
        public static int MinRequiredPasswordLength => NNMembershipProvider.DefaultProvider.MinRequiredPasswordLength;
    }
}
