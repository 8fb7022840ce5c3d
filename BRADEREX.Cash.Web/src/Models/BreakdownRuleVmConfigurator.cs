/*
 * Describes how the breakdown-rule edit form is laid out, captioned and wired.
 * InitializeCustomDisplay defines fields across a general group, a condition group and a
 * rolling-steps group. One running counter numbers every field across all groups. Lookup filters
 * tie the account and branch choices to the rule's bank, branch and company. The rolling-steps
 * group pairs a start-date calculation with a nested grid of step rows. The remaining entity
 * members are kept off the form.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models
{
	/// <summary>
	/// Configures BreakdownRuleVM, whose second type argument is int.
	/// </summary>
	public class BreakdownRuleVmConfigurator : ViewModelConfigurator<BreakdownRuleVM, int>
	{
        /// <summary>
        /// The caption of a given entity is taken from its Entity.Code through
        /// GetCaptionIdFromEntity.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(e => e.Entity.Code, entity);

        }

        /// <summary>
        /// The base setup runs first, so every definition below is applied after the base
        /// configuration.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
			base.InitializeCustomDisplay();

			// Each field takes ++propOrder, giving an unbroken sequence: Code 0, Description 1,
			// FlowCode 2, Account 3, BankBranch 4, Bank 5, Company 6, Calendar 7,
			// StartReferenceDate 8, RollingDate 9, RlStepsVM 10, then the child columns
			// Description 11, Percentage 12, Formula 13 and Id 14. Using propOrder++ or dropping
			// an increment would give two fields the same order.
			int propOrder = 0;

			//group general tab
			var generalGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(() => SR.GeneralTab);


			// Code is the only field that takes propOrder unincremented, so it holds order 0.
			Define(e => e.Entity.Code).SetPropertyOrder(propOrder).SetGroup(generalGroup);
			Define(e => e.Entity.Description).SetPropertyOrder(++propOrder).SetGroup(generalGroup);


            //gruop condtion tab
            var conditionGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(() => SR.ConditionTab);

            // Three paths are supplied for initialising the flow-code lookup: the rule's
            // FlowCode.Code, and the Code and Description of a FlowCode. The lookup itself shows
            // Code.
            Define(e => e.Entity.FlowCode).SetPropertyOrder(++propOrder).SetGroup(conditionGroup)
                   .SetInitialisedProperties(
                       PropertyPathInfo.Create((BreakdownRule br) => br.FlowCode.Code),
                       PropertyPathInfo.Create((FlowCode fc) => fc.Code),
                       PropertyPathInfo.Create((FlowCode fc) => fc.Description))
                       .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<FlowCode, string>>)(s => s.Code))); ;


            // Each tuple pairs a path on the rule (branch Id, bank Id, company Id) with the
            // matching Id path and Code path on Account2Cash. These run through Master to its
            // Branch, its Branch.Bank and its AccOwner. The account lookup is thus narrowed by the
            // branch, bank and company set on the same rule.
            Define(e => e.Entity.Account)
                .SetPropertyOrder(++propOrder).SetGroup(conditionGroup)
                .SetPropertyFilteredBy(
                    new[]
                    {

                        Tuple.Create(
                              PropertyPathInfo.Create((BreakdownRule bs) => bs.BankBranch.Id),
                              PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, a => a.Branch.Id),
                              PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, a => a.Branch.Code)),

                        Tuple.Create(
                              PropertyPathInfo.Create((BreakdownRule bs) => bs.Bank.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, a => a.Branch.Bank.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, a => a.Branch.Bank.Code)),

                        Tuple.Create(
                              PropertyPathInfo.Create((BreakdownRule bs) => bs.Company.Id),
                            PropertyPathInfo.Create((Account2Cash a) => a.Master.AccOwner.Id),
                            PropertyPathInfo.Create((Account2Cash a) => a.Master.AccOwner.Code)),
                        })
                        .SetLookupDisplayProperty<Account2Cash>(e => e.Master.Code);

			// The branch lookup is narrowed by matching the rule's Bank.Id against each
			// BankBranch's Bank.Id, with the "Equal" operator passed in. Its label comes from the
			// general setup resources.
			Define(e => e.Entity.BankBranch).SetPropertyOrder(++propOrder).SetGroup(conditionGroup)
                .SetPropertyFilteredBy(
                    PropertyPathInfo.Create((BreakdownRule br) => br.Bank.Id),
                         PropertyPathInfo.Create((BankBranch e) => e.Bank.Id),
                         PropertyPathInfo.Create((BankBranch e) => e.Bank.Code), "Equal")
                .SetLookupDisplayProperty<BankBranch>(e => e.Code)
				.SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Branch);


			// Bank has no filter of its own, but its value feeds the BankBranch and Account
			// filters above.
			Define(e => e.Entity.Bank).SetPropertyOrder(++propOrder).SetGroup(conditionGroup)
				.SetLookupDisplayProperty<Bank>(e => e.Code)
				.SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Bank);


			// Company likewise takes no filter and feeds the AccOwner filter on Account.
			Define(e => e.Entity.Company).SetPropertyOrder(++propOrder).SetGroup(conditionGroup)
				.SetLookupDisplayProperty<Company>(e => e.Code)
				.SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company);
			;

			// Calendar is read-only and styled as form-control. Its label joins the Calendar and
			// Code resources with a single space.
			Define(e => e.Entity.Calendar).SetPropertyOrder(++propOrder).SetGroup(conditionGroup)
                .SetAdditionalHtmlAttributes(new { @class = "form-control" })
				.SetEditable(false)
				.SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Calendar + " " + BRADEREX.GeneralSetup.BL.SR.Code);


			//group rolling steps
			MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup rollingStepsGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(() => SR.RollingSteps, new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.FullResponsiveGridLayoutBuilder(new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertiesLayoutBuilder(), true, null, new[]
				{
					new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(
						new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col3, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12),
						new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.EmptyColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6)
						),
					new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(
						new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col3, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)
						),
					new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(
						new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)
						),
				}), null, panelCustomClass: "rollingdate-container");


			// Both Define chains are evaluated before the helper is called, so StartReferenceDate
			// and RollingDate already carry their order, column slot and group when passed in.
			// Their column orders 0 and 1 pick the first two ResponsiveColumnSettings of
			// rollingStepsGroup. The first slot adds a Col6 empty column after the field, and the
			// second slot has none. The BankBranch, Bank and Calendar property expressions are
			// passed through LambdaToString as the branch, bank and calendar arguments.
			RollingStepDateCalculation.ConfigureAvailabilityConditionDateCalculation<BreakdownRuleVM, int>(
						this,
						Define(e => e.Entity.StartReferenceDate)
							.SetPropertyOrder(++propOrder)
							.SetResponsiveColumnSettingOrder(0)
							.SetGroup(rollingStepsGroup),

						Define(e => e.Entity.RollingDate)
							.SetPropertyOrder(++propOrder)
							.SetResponsiveColumnSettingOrder(1)
							.SetGroup(rollingStepsGroup)
							.SetDisabled(true, false),

						branch: LambdaToString<BankBranch>(e => e.Entity.BankBranch),
						bank: LambdaToString<Bank>(e => e.Entity.Bank),
						calendar: LambdaToString<string>(e => e.Entity.Calendar), 
						trxDateClass: "available-condtion-trx-date");



            // Column order 2 selects the third setting of rollingStepsGroup, which is Col12 at all
            // four widths, so the steps table spans the full row. CustomType.Table renders the
            // collection as a grid.
            Define(e => e.Entity.RlStepsVM)
                .SetPropertyOrder(++propOrder).SetResponsiveColumnSettingOrder(2)

                .SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.Table)
                .SetGroup(rollingStepsGroup);

            
            //!!nested Grids
            var rollingStepsChildGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(
                    null,
                    new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.FullResponsiveGridLayoutBuilder(new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertiesLayoutBuilder(), true, null, new[]
                         {
                         new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
                         new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col3, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12, MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12))

                     }));


            // Child items are defined against RlStepsVM and a BreakdownRuleRollingStepVM property,
            // so each becomes a column of the nested grid. Slot 0 of rollingStepsChildGroup starts
            // at Col6, and slot 1 starts at Col3.
            DefineChildItem<BreakdownRuleRollingStepVM, string>(e => e.Entity.RlStepsVM, r => r.Description).SetPropertyOrder(++propOrder).SetResponsiveColumnSettingOrder(0)
                .SetAdditionalHtmlAttributes(new { @class = "form-control" })
                .SetGroup(rollingStepsChildGroup);

            // The percentage input is limited to 1 through 100 and shown with two decimals and a
            // percent sign. AdditionType.ReplaceExisting swaps out the attribute set instead of merging
            // it, so the defaults are discarded.
            DefineChildItem<BreakdownRuleRollingStepVM, decimal>(e => e.Entity.RlStepsVM, r => r.Percentage).SetPropertyOrder(++propOrder).SetResponsiveColumnSettingOrder(1)
                .SetAdditionalHtmlAttributes(new { min = 1, placeholder = "0", max = "100", format = "{0:0.00\\%}", decimals = 2 }, AdditionType.ReplaceExisting)
                .SetGroup(rollingStepsChildGroup);

            // Formula shares column slot 1 with Percentage and carries the same
            // "rollingdate-container" class used for the rolling-steps panel.
            DefineChildItem<BreakdownRuleRollingStepVM, string>(e => e.Entity.RlStepsVM, r => r.Formula)
                .SetPropertyOrder(++propOrder)
                .SetResponsiveColumnSettingOrder(1)
                .SetAdditionalHtmlAttributes(new { containerclass= "rollingdate-container" })
                .SetGroup(rollingStepsChildGroup);

            // Id is the only child defined through DefineOrderedChildItem. It is rendered as a
            // hidden input and given no column slot.
            DefineOrderedChildItem<BreakdownRuleRollingStepVM, int>(e => e.Entity.RlStepsVM, r => r.Id)
				.SetPropertyOrder(++propOrder)
				.SetGroup(rollingStepsChildGroup)
                .SetHiddenInput();



			// RlSteps is skipped while RlStepsVM is the collection shown and edited as the steps
			// grid.
			Define(e => e.Entity.RlSteps)
				.SetToSkip(true);

			// Owner, Default, WithExtenders and UseVMValidationOnModelBind are also marked to
			// skip, so none of them appears on the form.
			Define(e => e.Entity.Owner)
				.SetToSkip(true);

			Define(e => e.Entity.Default)
				.SetToSkip(true);

			Define(e => e.Entity.WithExtenders)
				.SetToSkip(true);

			Define(e => e.Entity.UseVMValidationOnModelBind)
				.SetToSkip(true);

		}
	}
}
