/*
 * Sets up the edit form for a Btc2FlowCorrespondenceIdentificRule by registering its properties
 * with UI descriptors. Account, BankBranch, Bank and Country go into a condition group, and
 * Correspondence goes into a group of its own. Account and Correspondence lookups show a code
 * field instead of the whole entity. Dependency lists tie each lookup to the location fields above
 * it: Account to branch, bank and country; BankBranch to bank and country; Bank to country.
 * Everything is configured in one override that runs after the base class setup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using MiroLin.BL;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Class that defines UI for the properties of the Btc2FlowCorrespondenceIdentificRule entity.
    /// </summary>
    public class Btc2FlowCorrespondenceidentificRuleVmConfigurator : MiroLin.Web.ViewModelConfiguration.VMConfigurator<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, long>
    {

		/// <summary>
		/// Each property is passed through DefineOrdered, then SetGroup, then optionally
		/// SetLookupDisplayProperty, and those results are handed to SetPropertyFilteredBy.
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			// Runs the base configuration first, so the entity-specific definitions below are
			// added on top of it.
			base.InitializeCustomDisplay();
			// Condition group shared by the Account, BankBranch, Bank and Country properties; the
			// title is given as a lambda, so SR.ConditionTab is read when the group evaluates it.
			var pGroupAttribute3 = new PropertyGroup(()=> SR.ConditionTab, true, string.Empty, true, true, true);;
			// Separate group that holds only the Correspondence property.
			PropertyGroup pGroupAttribute1 = new PropertyGroup(()=> BRADEREX.Cash.BL.SR.Btc2FlowCorrespondence, true, string.Empty, true, true, true);;
			// Puts Account in the condition group, and its lookup displays the account's
			// Master.Code.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.Account2Cash>(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.Cash.BL.Setup.Account2Cash>(e => e.Account),pGroupAttribute3),t => t.Master.Code);
			// Account is configured again with the same group and display, plus three dependency
			// tuples of (rule path, Account id path, Account description path): BankBranch.Id to
			// Branch.Id, Bank.Id to Branch.Bank.Id, and Country.Id to Branch.Country.Id. Keep each
			// tuple's generic types matched, int for branch and bank ids and string for country
			// ids.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.Account2Cash>(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.Cash.BL.Setup.Account2Cash>(e => e.Account),pGroupAttribute3),t => t.Master.Code),new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> {Tuple.Create( PropertyPathInfo.Create<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, int>(r => r.BankBranch.Id), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Account, int>(a => a.Branch.Id),  PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Account, string>(a => a.Branch.Description)),Tuple.Create( PropertyPathInfo.Create<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, int>(r => r.Bank.Id), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Account, int>(a => a.Branch.Bank.Id),  PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Account, string>(a => a.Branch.Bank.Description)),Tuple.Create( PropertyPathInfo.Create<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, string>(r => r.Country.Id), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Account, string>(a => a.Branch.Country.Id),  PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Account, string>(a => a.Branch.Country.Description))},null,null);
			// BankBranch is linked to the rule's Bank.Id and Country.Id through the branch's own
			// Bank and Country paths; no tuple points a branch at itself.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.GeneralSetup.BL.BankBranch>(e => e.BankBranch),pGroupAttribute3),new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> {Tuple.Create( PropertyPathInfo.Create<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, int>(r => r.Bank.Id), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.BankBranch, int>(a => a.Bank.Id),  PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.BankBranch, string>(a => a.Bank.Description)),Tuple.Create( PropertyPathInfo.Create<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, string>(r => r.Country.Id), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.BankBranch, string>(a => a.Country.Id),  PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.BankBranch, string>(a => a.Country.Description))},null,null);
			// Bank, Country and BankBranch are placed in the condition group with no lookup
			// display override.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.GeneralSetup.BL.Bank>(e => e.Bank),pGroupAttribute3);
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.GeneralSetup.BL.Country>(e => e.Country),pGroupAttribute3);
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.GeneralSetup.BL.BankBranch>(e => e.BankBranch),pGroupAttribute3);
			// Bank has a single dependency, on the rule's Country.Id matched to Bank.Country.Id,
			// with Country.Description as the shown text.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.GeneralSetup.BL.Bank>(e => e.Bank),pGroupAttribute3),new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> {Tuple.Create( PropertyPathInfo.Create<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule, string>(r => r.Country.Id), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Bank, string>(a => a.Country.Id),  PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Bank, string>(a => a.Country.Description))},null,null);
			// Correspondence is the only property in the second group, and its lookup displays the
			// correspondence Code.
			MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence>(MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.GroupPropertyDescriptor.SetGroup( base.DefineOrdered<BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence>(e => e.Correspondence),pGroupAttribute1),t => t.Code);
		}
	}
}
