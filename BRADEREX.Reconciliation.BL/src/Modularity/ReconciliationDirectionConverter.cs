/*
 * Supplies reconciliation-specific direction text and amount formatting for the base direction
 * converter. The income and expense symbols are read from settings on the public user profile,
 * which is fetched once through the IoC container and then cached. Amounts are formatted with the
 * user's culture, and direction bytes map to localized Debit, Credit or Undefined text.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class ReconciliationDirectionConverter : BaseDirectionConverter, IReconciliationDirectionConverter
    {
        private UserProfile _publicUserProfile;
        /// <summary>
        /// Cached after the first fetch; if the profile returned is not a UserProfile, the cast
        /// yields null and the lookup repeats on every access.
        /// </summary>
        public UserProfile PublicUserProfile => _publicUserProfile ?? (_publicUserProfile = GetPublicUserProfileImpl() as UserProfile);

        protected override IEntity<long> GetPublicUserProfileImpl()
        {
            var userProvider = IocContainer.Get<IUserProfileRepository>();
            return userProvider.GetPublicProfile();
        }

        public override string GetDirectionIncomeSymbol()
        {
            return PublicUserProfile.GetSetting<ReconciliationDirectionIncomeSettings, string>();
        }

        public override string GetDirectionExpenseSymbol()
        {
            return PublicUserProfile.GetSetting<ReconciliationDirectionExpenseSettings, string>();
        }

        protected override string GetDecimalString(decimal? amount, byte? currencyNumAfterComma = null)
        {
            // A null digit count becomes 2, and any given count is kept, so null gives 2, 0 gives
            // 0 and 4 gives 4. A null amount is formatted as zero.
            var ncurrencyNumAfterComma = currencyNumAfterComma == null ? (byte) 2 : (currencyNumAfterComma ?? 0);
            return UserCultureLocalizationHelper.GetDecimalString((amount ?? ((decimal) 0.0)),ncurrencyNumAfterComma);
        }

        /// <summary>
        /// Any byte other than the Debit or Credit values maps to the shared Undefined text.
        /// </summary>
        public override string GetTrxDirectionEnumValue(byte value)
        {
            switch (value)
            {
                case (byte)TrxDirection.Debit:
                    return SR.Debit;
                case (byte)TrxDirection.Credit:
                    return SR.Credit;
                default:
                    return MiroLin.BL.SR.Undefined;
            }
        }
    }
}
