/*
 * Supplies the cash module's direction texts: the income and expense symbols come from settings on
 * the public user profile, amounts are formatted for the user's culture, and a direction byte is
 * turned into a receipt or disbursement label.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.BL.Modularity
{
    public class CashDirectionConverter : BaseDirectionConverter, ICashDirectionConverter
    {
        private UserProfile _publicUserProfile;
        /// <summary>
        /// The profile is loaded on first access and kept. If the as cast yields null, nothing is
        /// cached and the repository is queried again on the next access.
        /// </summary>
        public UserProfile PublicUserProfile => _publicUserProfile ?? (_publicUserProfile = GetPublicUserProfileImpl() as UserProfile);

        protected override IEntity<long> GetPublicUserProfileImpl()
        {
            return IocContainer.Get<IUserProfileRepository>().GetPublicProfile();
        }

        public override string GetDirectionIncomeSymbol()
        {
            // This reads the shared public profile, not the current user's profile.
            return PublicUserProfile.GetSetting<CashDirectionIncomeSettings, string>();
        }

        public override string GetDirectionExpenseSymbol()
        {
            return PublicUserProfile.GetSetting<CashDirectionExpenseSettings, string>();
        }

        protected override string GetDecimalString(decimal? amount, byte? currencyNumAfterComma = null)
        {
            // Null inputs fall back to zero and two decimals, so a null amount is formatted as 0
            // with two places.
            return UserCultureLocalizationHelper.GetDecimalString(
                amount ?? 0.0m,
                currencyNumAfterComma ?? 2);
        }

        public override string GetTrxDirectionEnumValue(byte value)
        {
            // Only 1 and 0 are mapped; any other byte, such as 2, returns the generic Undefined
            // text.
            switch (value)
            {
                case 1: return SR.Disbursement;
                case 0: return SR.Receipt;
            }
            return MiroLin.BL.SR.Undefined;
        }
    }
}
