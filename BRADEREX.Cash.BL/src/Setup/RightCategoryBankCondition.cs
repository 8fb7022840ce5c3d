/*
 * Declares the functional rights category whose node name is SR.BankCondition.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Setup
{
	public class RightCategoryBankCondition : BaseFunctionalCategory
	{
		public override string NodeName
		{
			get { return SR.BankCondition; }
		}
	}
}
