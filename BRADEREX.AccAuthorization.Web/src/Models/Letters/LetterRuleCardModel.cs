/*
 * Card model for letter rules, displayed through LetterRuleViewModelConfigurator under the name
 * LetterRuleCard.
 */
namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	using MiroLin.Web;
	using MiroLin.Web.Models.CardModel;
	
	public class LetterRuleCardModel : ConfiguredCardModel<LetterRuleViewModelConfigurator> 
	{
		public override string GetCardName() 
		{
			return "LetterRuleCard";
		}
	}
}
