/*
 * Secured repository for letters whose rights checks always use one fixed letter rights container.
 */
using NHibernate;
using NHibernate.Envers.Query;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterRepository : RepositorySecured<AccAuthLetter, long>
    {
        /// <summary>
        /// The entity being changed is ignored, so every letter gets the same rights container.
        /// </summary>
        protected override FunctionalRightsContainer GetFunctionalRightsContainer( AccAuthLetter entity2BeChanged )
        {
            return GetFunctionalRightsContainer();
        }

        public override FunctionalRightsContainer GetFunctionalRightsContainer()
        {
            // A new rights object is built on each call.
            return new AccAuthLetterRights();
        }
    }
}
