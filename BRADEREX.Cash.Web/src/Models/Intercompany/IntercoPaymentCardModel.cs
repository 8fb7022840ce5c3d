/*
 * Card model for intercompany payments that takes its layout from
 * IntercoPaymentViewModelConfigurator, names the card "IntercoPaymentCard" and uses the
 * IntercoPayment type name as the entity title.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System.Collections.Immutable;
using BRADEREX.Cash.BL.Intercompany;
using SR = BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    public class IntercoPaymentCardModel : ConfiguredCardModel<Intercompany.IntercoPaymentViewModelConfigurator>
    {
        /// <summary>
        /// Заголовок модели
        /// </summary>
        public override string GetCardName() => "IntercoPaymentCard";

        public override string GetEntityTitle() => nameof(IntercoPayment);
    }
}
