/*
 * Configures the edit card for StringToSearchRule entities. It places fields in two groups: a
 * condition group with the account, company, bank branch and bank lookups, and a rule group with
 * the transaction-field path, substring flag and start position. Each field line is a chain of
 * nested descriptor calls, read from the innermost Define outward: define the property, set its
 * order, assign its group, then add lookup display or dependency settings. The account lookup
 * depends on the branch, bank and company fields, and the branch lookup depends on the bank field.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models
{
	
	public class StringToSearchRuleViewModelConfigurator : ViewModelConfigurator<StringToSearchRule, long>
	{
		protected override void InitializeCustomDisplay()
		{
			// The base setup runs first, so the definitions below are added to it.
			base.InitializeCustomDisplay();
			// order sets the field order on the card; each later field takes the next value, so
			// inserting a field shifts all the ones after it.
			int order = 0;
			// This group instance is shared by the four condition fields, up to the point where
			// the variable is replaced.
			PropertyGroup propertyGroup = new PropertyGroup(() => SR.ConditionTab, true, null, true, true, true, null);
			// Account gets order 0 and shows the code of its Master in the lookup. The descriptor
			// is kept in a variable because the dependency list is attached to it in a separate
			// call.
			PropertyMetadataDescriptor accountDescriptor = MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(base.Define(e => e.Entity.Account), order), propertyGroup), new PropertyPathInfo((Account2Cash e) => e.Master.Code));
			// Each tuple pairs a rule property with an account-side property path and an
			// account-side code path.
			List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> accountFilters = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();
			// The branch and bank paths are written against GeneralSetup.BL.Account through
			// Branch, while the company path below is written against Account2Cash through
			// Master.AccOwner.
			accountFilters.Add(Tuple.Create(PropertyPathInfo.Create((StringToSearchRule e) => e.BankBranch.Id), PropertyPathInfo.Create((GeneralSetup.BL.Account e) => e.Branch.Id), PropertyPathInfo.Create((GeneralSetup.BL.Account e) => e.Branch.Code)));
			accountFilters.Add(Tuple.Create(PropertyPathInfo.Create((StringToSearchRule e) => e.Bank.Id), PropertyPathInfo.Create((GeneralSetup.BL.Account e) => e.Branch.Bank.Id), PropertyPathInfo.Create((GeneralSetup.BL.Account e) => e.Branch.Bank.Code)));
			accountFilters.Add(Tuple.Create(PropertyPathInfo.Create((StringToSearchRule e) => e.Company.Id), PropertyPathInfo.Create((Account2Cash e) => e.Master.AccOwner.Id), PropertyPathInfo.Create((Account2Cash e) => e.Master.AccOwner.Code)));
			// Attaches all three dependencies to the account field at once.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(accountDescriptor, accountFilters);
			// order = order + 1 increments before the value is passed, so Company gets order 1.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(base.Define(e => e.Entity.Company), order = order + 1), propertyGroup), new PropertyPathInfo((Company e) => e.Code));
			// Bank branch gets order 2, and its lookup is tied to the rule's Bank.Id by comparing
			// it with BankBranch.Bank.Id using "Equal". The lookup shows BankBranch.Code.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(base.Define(e => e.Entity.BankBranch), order = order + 1), propertyGroup), PropertyPathInfo.Create((StringToSearchRule e) => e.Bank.Id), PropertyPathInfo.Create((BankBranch e) => e.Bank.Id), PropertyPathInfo.Create((BankBranch e) => e.Bank.Code), "Equal"), new PropertyPathInfo((BankBranch e) => e.Code));
			// Bank gets order 3 and shows its code. It is the last field in the condition group.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(base.Define(e => e.Entity.Bank), order = order + 1), propertyGroup), new PropertyPathInfo((Bank e) => e.Code));
			// The fields that follow go into the rule group; order keeps counting, so their order
			// continues after the condition fields.
			propertyGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Rule, true, null, true, true, true, null);
			// The transaction field gets order 4 and uses the PropertyPath custom type. Its path
			// tree lists the properties of BankTransaction, which is identified by its registry
			// Guid and localized caption. That pair is built in a lambda rather than computed at
			// this point.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyPathDataPropertyDescriptor.SetPropertyPathEntityType(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.CustomTypePropertyDescriptor.SetCustomType(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(base.Define(e => e.Entity.BankTrnField), order = order + 1), propertyGroup), CustomType.PropertyPath), () => new KeyValuePair<Guid, string>(ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(BankTransaction)), LocalizationHelper.GetEntityCaption(typeof(BankTransaction))), TreeType.Properties);
			// The substring flag gets order 5 and needs no lookup settings.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(base.Define(e => e.Entity.IsSubstring), order = order + 1), propertyGroup);
			// Start position gets order 6, so it is the last field on the card.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyOrderPropertyDescriptor.SetPropertyOrder(base.Define(e => e.Entity.StartPosition), order = order + 1), propertyGroup);
		}
	}
}
