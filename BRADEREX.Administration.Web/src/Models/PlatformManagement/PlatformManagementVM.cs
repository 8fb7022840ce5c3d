/*
 * Serves as the view model for the platform management card. It extends the platform management
 * entity and reports whether the shared view-model configurator cache is empty. It also exposes
 * valueless properties for the card's action buttons. Its crypto-key text changes with whether the
 * current user may update the crypto password.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Administration.Web.Models.PlatformManagement
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("PlatformManagement", typeof(SR))]
    public class PlatformManagementVM : global::MiroLin.Tech.BL.PlatformManagement.PlatformManagement, IViewModel<global::MiroLin.Tech.BL.PlatformManagement.PlatformManagement>
    {
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
        public IEntity Owner { get; set; }
        public bool UseVMValidationOnModelBind { get; set; } = false;

        internal static bool IsFormCacheEmpty
        {
            get { return ViewModelFactory.IsViewNodelConfiguratorsCacheEmpty; }
        }
        internal static void ClearFormCache()
        {
            ViewModelFactory.ClearViewModelConfiguratorsCache();
        }

        /// <summary>
        /// This reads 1 when the configurator cache is empty and 0 otherwise. The empty setter lets
        /// binding assign a value without any effect.
        /// </summary>
        public float FormCacheStatus
        {
            get { return IsFormCacheEmpty ? 1 : 0; }
            set { }
        }

        // The card's action buttons (each rendered by its ActionButton model, posting to its controller action): no value.
        public string _ImportExcelFile { get; set; }
        public string _SyncAppSystemDataWithDB { get; set; }
        public string _ResetBalancesWaterMarks { get; set; }
        public string _RecreateSearchIndex { get; set; }
        public string _DSignCheckConsentTokenUpdate { get; set; }
        public string _DSignGrantConsent { get; set; }

        public string CryptoKeyWarning
        {
            get
            {
                // The update right on crypto password rights is checked through the processor from
                // the IoC container on every read.
                var hasRight = IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<CryptoAPIPasswordRights>(typeof(UpdateRight)).Granted;

                if (!hasRight)
                {
                    // A user without the right sees a no-rights message naming the crypto password
                    // entity instead of the warning.
                    return string.Format(MiroLin.Tech.BL.SR.NoRightsToUpdate, MiroLin.Tech.BL.SR.EntityName_CryptoAPIPassword);
                }

                // The six resource lines are joined with newlines, with none after the last one.
                return SR.CryptoKeyWarning1 + "\n" +
                       SR.CryptoKeyWarning2 + "\n" +
                       SR.CryptoKeyWarning3 + "\n" +
                       SR.CryptoKeyWarning4 + "\n" +
                       SR.CryptoKeyWarning5 + "\n" +
                       SR.CryptoKeyWarning6;
            }
        }

        public void Initialize(IEntity entity)
        {
        }
        /// <summary>
        /// Owner is set to this instance itself, so the view model acts as its own owner.
        /// </summary>
        public void MapToModel()
        {
            Owner = this;
        }
    }
}
