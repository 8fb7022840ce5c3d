/*
 * Serves the edit card of the outstanding filter. It adds two card script files plus a script
 * generated by DiOutstandingFilterHelper. New filters are filled with defaults, and new and loaded
 * filters get the same projection settings path and suffix. A new filter gets the current date in
 * the user's time as a formatted string, plus every value of the status, subcategory, category and
 * rate type enums. A loaded filter is evicted from the session before the projection settings are
 * applied.
 */
using System.Collections.Generic;
using System.Linq;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Portlets;
using ALRIMEX.Web.Main.Controllers.EditController;
using RateType = RALRENEX.BL.Data.Transactions.RateType;

namespace RALRENEX.Web.Controllers
{
    [DisplayEntityName("OutstandingFilter", typeof(SR))]
    public class DiOutstandingFilterController : BaseEditController<DiOutstandingFilter, DiOutstandingFilter, long, DiOutstandingFilterIndexModel, ConfiguredCardModel<DiOutstandingFilterVmConfigurator>, DiOutstandingRights>
    {
        /// <exclude />
        public DiOutstandingFilterController(System.Lazy<IBaseEditControllerHelper<DiOutstandingFilter, DiOutstandingFilter, long>> controllerHelper) : base(controllerHelper)
        {
        }

        /// <summary>
        /// Points the projection settings at PaymentScheduleBase with the suffix
        /// OutstandingPortler, the same suffix the outstanding structure controller uses, and
        /// returns whatever SetPathAndSuffix returns.
        /// </summary>
        private static EntityWithExtenders<DiOutstandingFilter, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<DiOutstandingFilter, long> entity)
        {
            return entity.SetPathAndSuffix(typeof(BL.Schedule.PaymentScheduleBase), "OutstandingPortler");
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "diOutstandingFilter");
            JavascriptHelper.AddCardScript(ViewData, "diOutstandingFilterCardScript");
            JavascriptHelper.AddCustomCardScript(ViewData, "diOutstandingFilterHelper", DiOutstandingFilterHelper.GetUseIntercoOnlyConfigCustumScript());
        }

        protected override object GetEntityForCreate()
        {
            // The cast requires the base to return an EntityWithExtenders of this filter type; any
            // other object throws InvalidCastException.
            var result = (EntityWithExtenders<DiOutstandingFilter, long>) base.GetEntityForCreate();
            result.Entity = SetDefaultValuesForFilter(result.Entity);
            return FillEntityProjectionSettingsDefaults(result);
        }

        private static DiOutstandingFilter SetDefaultValuesForFilter(DiOutstandingFilter filter)
        {
            // Stored as a string formatted with CSharpDateFormat, not as a date value.
            filter.ATDate = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat);
            filter.Statuses = GetAllValuesFromEnum<DITransactionStatus>();
            filter.SubCategories = GetAllValuesFromEnum<DITransactionSubCategory>();
            filter.Categories = GetAllValuesFromEnum<DITransactionCategory>();
            filter.RateTypes = GetAllValuesFromEnum<RateType>();
            return filter;
        }

        /// <summary>
        /// Builds a set from every declared value; enum names that share one underlying value
        /// collapse into a single entry.
        /// </summary>
        private static ISet<TEnum> GetAllValuesFromEnum<TEnum>()
            where TEnum : struct, System.Enum
        {
            return FastEnum.GetValues<TEnum>().ToHashSet();
        }

        protected override object GetEntityForEdit(long id)
        {
            var result = (EntityWithExtenders<DiOutstandingFilter, long>) base.GetEntityForEdit(id);
            // Eviction happens first, so the projection settings are set on the evicted wrapper.
            IocContainer.Get<ISessionHelper>().Evict(result);
            return FillEntityProjectionSettingsDefaults(result);
        }
    }
}
