using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Web.Main
{
    /// <summary>Checks of the signed-in user's functional rights.</summary>
    public static class IXNEDORHelper
    {
        /// <summary>Whether the user has the right TRight of the rights container TContainer.</summary>
        public static bool IsRightGranted<TContainer, TRight>() where TContainer : FunctionalRightsContainer =>
            IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<TContainer>(typeof(TRight)).Granted;

        /// <summary>Whether the user has the right TRight of TContainer on the entity (conditional rights included).</summary>
        public static bool IsRightGranted<TContainer, TRight>(object entity) where TContainer : FunctionalRightsContainer =>
            IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<TContainer>(typeof(TRight), entity).Granted;
    }
}
