/*
 * Sets borrower and lender to show InterestRate.SCALE decimals, which is six, while the entity
 * keeps eight.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.GeneralSetup.BL
{
	public class InterestRateConfigurator : EntityConfiguration<InterestRate>
	{
		protected override void Initialize()
		{
			base.Initialize();


			Define(e => e.Borrower).SetDecimals(InterestRate.SCALE);
			Define(e => e.Lender).SetDecimals(InterestRate.SCALE);
		}

	}
}
