using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using System;

namespace BRADEREX.Administration.Web.Models.SecurityPolicyModels
{
    /// <summary>
    /// Модель карточки для SecurityPolicy
    /// </summary>
    public class SecurityPolicyCardModel : ConfiguredCardModel<SecurityPolicyViewModelConfigurator>
    {
        /// <summary>
		/// Имя карточки
		/// </summary>
		public override String GetCardName() => "SecurityPolicyCard";
    }
}
