/*
 * Serves the edit card of the treasury filter, which is listed under the DI setup analysis task
 * category with the DiTreasuryPortler suffix. Edit setup adds two card script files after the base
 * scripts. A new filter gets the current date in the user's time as its start date and every
 * subcategory value. A loaded filter is evicted from the session. Both then receive projection
 * settings that point at PaymentScheduleBase with that same suffix.
 */
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Portlets;
using ALRIMEX.Web.Main.Controllers.EditController;
using FastEnumUtility;
using EntityUsage = MiroLin.BL.EntityUsage.EntityUsage;

namespace RALRENEX.Web.Controllers
{
    [DisplayEntityName("DiTreasuryFilter", typeof(SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, null, "DiTreasuryPortler", 20)]
    public class DiTreasuryFilterController : BaseEditController<DiTreasuryFilter, DiTreasuryFilter, long, DiTreasuryFilterIndexModel, ConfiguredCardModel<DiTreasuryFilterVmConfigurator>,
        DiTreasuryRights>
    {
        /// <exclude />
        public DiTreasuryFilterController(System.Lazy<IBaseEditControllerHelper<DiTreasuryFilter, DiTreasuryFilter, long>> controllerHelper) : base(controllerHelper)
        {
        }

        /// <summary>
        /// Shared by the create and edit paths, so both carry the same projection settings and
        /// return whatever SetPathAndSuffix returns.
        /// </summary>
        private static EntityWithExtenders<DiTreasuryFilter, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<DiTreasuryFilter, long> entity)
        {
            return entity.SetPathAndSuffix(typeof(PaymentScheduleBase), "DiTreasuryPortler");
        }
        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "diTreasuryFilterCard");
            JavascriptHelper.AddCardScript(ViewData, "diTreasuryPortlet");
        }

        protected override object GetEntityForCreate()
        {
            // The cast requires the base to return an EntityWithExtenders of DiTreasuryFilter; any
            // other object throws InvalidCastException.
            var result = (EntityWithExtenders<DiTreasuryFilter, long>)base.GetEntityForCreate();
            // Stored as a string formatted with CSharpDateFormat, not as a date value.
            result.Entity.DateFrom = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat);
            // Categories receives every DITransactionSubCategory value as a set, so a new filter
            // starts out including all of them.
            result.Entity.Categories = FastEnum.GetValues<DITransactionSubCategory>().ToHashSet();
            return FillEntityProjectionSettingsDefaults(result);
        }

        protected override object GetEntityForEdit(long id)
        {
            var result = (EntityWithExtenders<DiTreasuryFilter, long>) base.GetEntityForEdit(id);
            // Evicted before the projection settings are applied, the same order the outstanding
            // filter uses.
            IocContainer.Get<ISessionHelper>().Evict(result);
            return FillEntityProjectionSettingsDefaults(result);
        }

    }
}
