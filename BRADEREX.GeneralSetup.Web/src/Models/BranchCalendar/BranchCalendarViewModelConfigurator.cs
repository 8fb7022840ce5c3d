/*
 * Sets how a branch calendar record is captioned and edited. The caption comes from its code, and
 * seven properties are laid out in three groups with one running order index. Branch, bank and the
 * two countries are lookups. The branch and bank lookups are tied to other fields on the same
 * record. Each property is built by nested calls, and each call passes the descriptor returned by
 * the inner call outward.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.BranchCalendar
{
    [DisplayEntityName("BranchCalendar", typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class BranchCalendarViewModelConfigurator : ViewModelConfigurator<BL.BranchCalendar, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The record's Code is used as the caption identifier.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // Base setup runs first, so the definitions below are added after whatever the base
            // class registers.
            base.InitializeCustomDisplay();
            // Each later use pre-increments ind. This gives Code 0, Description 1, Branch 2,
            // BranchCountry 3, Bank 4, BankCountry 5 and Calendar 6.
            var ind = 0;
            var generalGroup = new PropertyGroup(() => SR.General);
            GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Code), ind), generalGroup);
            GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Description), ++ind), generalGroup);
            // Branch, both countries and bank share this group, which uses a layout builder unlike
            // the plain general group.
            var conditionGroup = new PropertyGroup(() => SR.ConditionTab, new FullResponsiveGridLayoutBuilder(true, null, 4));
            var branchDescriptor = GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Branch), ++ind), conditionGroup);
            // Each tuple pairs a field of the branch calendar being edited with a path on the bank
            // branch being looked up, plus a third bank branch path. Branch country pairs with the
            // branch's country, bank with the branch's bank, and bank country with the bank's
            // country. All three tuples are attached to the branch descriptor together.
            var branchFilters = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
            {
                Tuple.Create(
                    PropertyPathInfo.Create((BL.BranchCalendar e) => e.BranchCountry.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.BankBranch e) => e.Country.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.BankBranch e) => e.Country.Description)),
                Tuple.Create(
                    PropertyPathInfo.Create((BL.BranchCalendar e) => e.Bank.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.BankBranch e) => e.Bank.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.BankBranch e) => e.Bank.Code)),
                Tuple.Create(
                    PropertyPathInfo.Create((BL.BranchCalendar e) => e.BankCountry.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.BankBranch e) => e.Bank.Country.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.BankBranch e) => e.Bank.Country.Description))
            };
            // The branch lookup lists each bank branch by its code under the Branch caption. The
            // filter list is applied to the descriptor created earlier for Branch.
            DisplayNamePropertyDescriptor.SetDisplayName(LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.BankBranch>(
                PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(branchDescriptor, branchFilters), b => b.Code),
                BRADEREX.GeneralSetup.BL.SR.Branch);

            DisplayNamePropertyDescriptor.SetDisplayName(LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Country>(
                GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.BranchCountry), ++ind), conditionGroup), u => u.Description),
                BRADEREX.GeneralSetup.BL.SR.BranchCountry);
            // Bank choices are tied to the bank country field, matched against each bank's country
            // with the Equal operator, and listed by bank code.
            DisplayNamePropertyDescriptor.SetDisplayName(LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Bank>(
                PropertyDependanciesPropertyDescriptor.SetPropertyFilteredBy(
                    GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Bank), ++ind), conditionGroup),
                    PropertyPathInfo.Create((BL.BranchCalendar e) => e.BankCountry.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.Bank e) => e.Country.Id),
                    PropertyPathInfo.Create((BRADEREX.GeneralSetup.BL.Bank e) => e.Country.Description), "Equal", false), b => b.Code),
                BRADEREX.GeneralSetup.BL.SR.Bank);
            DisplayNamePropertyDescriptor.SetDisplayName(LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Country>(
                GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.BankCountry), ++ind), conditionGroup), u => u.Description),
                BRADEREX.GeneralSetup.BL.SR.BankCountry);

            // Calendar sits alone in its own group, built with a different layout builder
            // overload, and is listed by calendar code.
            var group = new PropertyGroup(() => SR.Calendar, new FullResponsiveGridLayoutBuilder(true, null, false));
            DisplayNamePropertyDescriptor.SetDisplayName(
                LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<MiroLin.Tech.BL.DateAndTime.Calendar>(
                    GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(
                        Define(e => e.Entity.Calendar), ++ind), group), u => u.Code), BRADEREX.GeneralSetup.BL.SR.Calendar);
        }
    }
}
