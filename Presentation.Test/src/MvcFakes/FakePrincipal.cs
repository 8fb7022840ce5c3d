/*
 * Supplies a test principal whose identity is built from the name passed to the constructor.
 */
using System.Security.Principal;

namespace Presentation.Test.MvcFakes
{
    public class FakePrincipal : IPrincipal
    {
        private readonly string _name;

        public FakePrincipal(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Each read creates a new FakeIdentity from the stored name.
        /// </summary>
        public IIdentity Identity { get { return new FakeIdentity(_name); } }
        public bool IsInRole(string role)
        {
            throw new System.NotImplementedException();
        }
    }

    
}
