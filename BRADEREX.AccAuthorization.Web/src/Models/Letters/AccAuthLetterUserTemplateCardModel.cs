/*
 * Card model for letter user templates that takes its setup from
 * AccAuthLetterUserTemplateConfigurator and reports the fixed card name
 * AccAuthLetterUserTemplateCard.
 */
using MiroLin.Web.Models.CardModel;
using BRADEREX.AccAuthorization.BL;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
    public class AccAuthLetterUserTemplateCardModel : ConfiguredCardModel<AccAuthLetterUserTemplateConfigurator>
    {
        public override string GetCardName() => "AccAuthLetterUserTemplateCard";
    }
}
