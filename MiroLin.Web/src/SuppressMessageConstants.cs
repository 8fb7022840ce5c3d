/*
 * Fixed justification texts for suppressed security-rule warnings. Because they are const, they
 * can be passed as attribute arguments.
 */
namespace MiroLin.Web
{
    /// <summary>Justifications of the security-rule suppressions on controller actions.</summary>
    public static class SuppressMessageConstants
    {
        public const string JustUsOwnEntityWithoutAccessControl = "The action works only on the current user's own entity; no access control is needed.";
        public const string NotUserEntityWithoutAccessControl = "The action works on no user entity; no access control is needed.";
    }
}
