/*
 * Provides a secured Currency repository that also acts as its deactivation repository, with
 * CurrencyDeactivationModel as the model type.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

using MiroLin.Tech.BL;
namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyDeactivationModel : BaseDeativationModel<Currency, string>
    {
    }

    public class CurrencyRepository : RepositorySecured<Currency, string>, IDeactivationRepository<CurrencyDeactivationModel,
        Currency, string>
    {
        /// <summary>
        /// Activate and Deactivate both return true without touching the model or the entity.
        /// </summary>
        public bool Activate(CurrencyDeactivationModel model, Currency entity)
        {
            return true;
        }

        public bool Deactivate(CurrencyDeactivationModel model, Currency entity)
        {
            return true;
        }
    }
}
