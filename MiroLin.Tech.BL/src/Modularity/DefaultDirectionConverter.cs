/*
 * Supplies transaction direction symbols, amount formatting and direction names. The income and
 * expense symbols come from settings on the public user profile, which is fetched once through the
 * IoC container and then cached.
 */
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Modularity
{
    public class DefaultDirectionConverter : BaseDirectionConverter, IDefaultDirectionConverter
    {
        private UserProfile _publicUserProfile;

        /// <summary>
        /// Only a non-null result is cached, so a null lookup is retried on the next access.
        /// </summary>
        public UserProfile PublicUserProfile => _publicUserProfile ?? (_publicUserProfile = GetPublicUserProfileImpl() as UserProfile);

        protected override IEntity<long> GetPublicUserProfileImpl()
        {
            return IocContainer.Get<IUserProfileRepository>().GetPublicProfile();
        }

        public override string GetDirectionIncomeSymbol()
        {
            return PublicUserProfile.GetSetting<Settings.DefaultDirectionIncomeSettings, string>();
        }

        public override string GetDirectionExpenseSymbol()
        {
            return PublicUserProfile.GetSetting<Settings.DefaultDirectionExpenseSettings, string>();
        }

        protected override string GetDecimalString(
            decimal? amount,
            byte? currencyNumAfterComma = null)
        {
            // A null amount formats as 0 and a null precision as 2 decimals, so (null, null) gives
            // zero with two decimal places.
            return UserCultureLocalizationHelper.GetDecimalString(amount ?? 0.0M, currencyNumAfterComma ?? 2);
        }

        public override string GetTrxDirectionEnumValue(byte value)
        {
            // Byte 1 maps to income text, 0 to expense text, and any other value to the shared
            // undefined text.
            switch (value)
            {
                case 1:
                    return SR.DirectionIncome;
                case 0:
                    return SR.DirectionExpese;
                default:
                    return MiroLin.BL.SR.Undefined;
            }
        }
    }
}
