/*
 * Supplies the card model for BankContractTerm entities: a fixed card name string and a localized
 * entity title taken from SR.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Web.Models.CardModel;


namespace BRADEREX.Cash.Web.Models
{
	public class AccountManagementFeeCardModel : ConfiguredCardModel<BankContractTerm>
	{
		public override string GetCardName()
		{
			return "BankcontractTermCard";
		}

		public override string GetEntityTitle()
		{
			return SR.BankContractTerm;
		}
	}
}
