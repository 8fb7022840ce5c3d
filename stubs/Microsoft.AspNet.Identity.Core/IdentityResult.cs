// Stand-in for ASP.NET Identity's IdentityResult: success, or failure with its error messages.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AspNet.Identity
{
    public class IdentityResult
    {
        public IdentityResult(params string[] errors) : this((IEnumerable<string>)errors) { }

        public IdentityResult(IEnumerable<string> errors)
        {
            // A null errors list gives an empty Errors here, whereas ASP.NET Identity puts in one
            // default error message.
            Errors = (errors ?? Enumerable.Empty<string>()).ToList();
        }

        protected IdentityResult(bool success)
        {
            Succeeded = success;
            Errors = new string[0];
        }

        public bool Succeeded { get; }
        public IEnumerable<string> Errors { get; }

        public static IdentityResult Success { get; } = new IdentityResult(true);

        public static IdentityResult Failed(params string[] errors) => new IdentityResult(errors);
    }
}
