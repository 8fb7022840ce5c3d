/*
 * Checks that a policy attached to a generic method of the view repository is enforced when that
 * method is called on the container's instance.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModels;

namespace MiroLin.Web.Tests
{
    [TestClass]
    public class ViewRepositoryTests
    {
        private sealed class Deny : IFunctionalRightPolicy
        {
            /// <summary>
            /// Refuses every call, whatever the entities, with the message denied.
            /// </summary>
            public FunctionalRightPolicyResult Enforce(object entities, IFunctionalRightProcessor processor = null) => FunctionalRightPolicyResultHlp.Violation("denied");
        }

        /// <summary>The container's view repository (the cards' one) is built under Mono and its generic method passes the rights check.</summary>
        [TestMethod]
        public void CreateNewTemplateWithExtenders_GoesThroughTheFunctionalRightsCheck()
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,MiroLin.Web");
            Model.InitializeContainer();
            // The expression with a null argument only identifies the method the Deny policy is
            // attached to.
            FunctionalRightDefiner.For<IViewRepository<UserProfile, long>>(r => r.CreateNewTemplateWithExtenders<UserProfile>(null)).AddPolicy(new Deny());

            var repo = IocContainer.Get<IViewRepository<UserProfile, long>>();

            var e = Assert.ThrowsExactly<NoFunctionalRightException>(() => repo.CreateNewTemplateWithExtenders(new EntityWithExtenders<UserProfile, long>()));
            // The exception carries the policy's violation message.
            Assert.AreEqual("denied", e.Message);
        }
    }
}
