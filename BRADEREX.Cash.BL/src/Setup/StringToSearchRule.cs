/*
 * Defines a persisted rule tied to an account, company, branch and bank. It stores a field path in
 * BankTrnField, along with a flag and a start position. StringToSearchRuleValidator requires that
 * path to lead to a string property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
	[DisplayResource(new Type[] { typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR) })]
	[EntityCategory(typeof(OtherSetupCategory), EntityUsage.AllPossible, false, 30)]
	[ClassId("8A20CCD3-50FF-404D-8B84-25FF20C82338")]
	public class StringToSearchRule : EntityVersioned<long>, IBMTWithCompany<Account2Cash>
	{
		public virtual Account2Cash Account { get; set; }
		public virtual Company Company { get; set; }
		public virtual BankBranch BankBranch { get; set; }
		public virtual Bank Bank { get; set; }

		public virtual string BankTrnField { get; set; }

		[System.ComponentModel.DataAnnotations.Display(Name = "Scan", ResourceType = typeof(SR))]
		public virtual bool IsSubstring { get; set; }
		// StartPosition begins at 1, the smallest value StringToSearchRuleValidator accepts, so a
		// new rule already passes that check.
		public virtual int StartPosition { get; set; } = 1;
	}
}
