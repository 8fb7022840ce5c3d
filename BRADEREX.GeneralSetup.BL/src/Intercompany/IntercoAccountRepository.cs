/*
 * Provides the secured repository for IntercoAccount along with its activation and deactivation
 * hooks. It also declares a right definition that ties the entity, its long key, this repository
 * and IntercoAccountRights together.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using MiroLin.Tech.BL.Security.Rights;
using Rights = MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL;
using MiroLin.BL.NhibTune;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{
    public class IntercoAccountRepository : RepositorySecured<IntercoAccount, long>,
                                            IDeactivationRepository<IntercoAccountDeactivationModel, IntercoAccount, long>
    {
        public bool Activate(IntercoAccountDeactivationModel model, IntercoAccount entity)
        {
            // Returns true without reading or changing the model or the entity.
            return true;
        }

        public bool Deactivate(IntercoAccountDeactivationModel model, IntercoAccount entity)
        {
            // Returns true without reading or changing the model or the entity, the same as
            // Activate.
            return true;
        }
    }
      
    /// <summary>
    /// Has no body of its own; the generic arguments supply everything it declares.
    /// </summary>
    public class IntercoAccountRightDef :
        RepositoryFunctionalRightDef<IntercoAccount, long, IntercoAccountRepository, IntercoAccountRights> 
    {        
    }
}
