/*
 * Sets up how each property of the RcnResultStatsFilter entity is shown and checked in its filter
 * form. The single override builds a four-entry column grid and passes it, with a code caption, to
 * ConfigureProperties to get one property group. It then calls Define once per filter property and
 * chains settings for caption, display position, responsive column setting, group, and for some
 * properties required input and data type. A shared counter fixes the order in which the
 * properties appear.
 */
using System.ComponentModel.DataAnnotations;

using BRADEREX.GeneralSetup.BL;

using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;

using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;

using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet
{
    #region RcnResultStatsFilter

    public class RcnResultStatsFilterVmConfigurator : EntityProjectionSettingVmConfigurator<RcnResultStatsFilter>
    {
        /// <summary>
        /// Every Define call here joins the same group, so moving a property means changing where
        /// its Define block sits, because that changes the counter value it gets.
        /// </summary>
        protected override void  InitializeCustomDisplay()
        {
            // The four settings go to ConfigureProperties together. The third uses the 6-based
            // variant and the last adds an empty-column display, so the entries differ in layout.
            var columnGrid = new[]
            {
                ResponsiveColumnSettingConfiguration.Set3_2_12_3ColumnDisplay(),
                ResponsiveColumnSettingConfiguration.Set3_2_12_3ColumnDisplay(),
                ResponsiveColumnSettingConfiguration.Set6_2_12_3ColumnDisplay(),
                ResponsiveColumnSettingConfiguration.Set3_2_12_3ColumnDisplay_6_0_0_6_EmptyColumnDisplay(),
            };
            var propertyGroupSimpleFields1 = ConfigureProperties(MiroLin.Tech.BL.SR.Code, columnGrid);
            // Banks takes order 3 as set. Each later property pre-increments, so Companies gets 4
            // and so on down to LayoutId at 16. Adding a property in the middle shifts every later
            // number by one.
            int order = 3;
            Define(e => e.Banks).
                SetDisplayName(BL.SR.Banks).
                SetPropertyOrder(order).
                SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            // The lookup shows each company through Company2Rec's Master.Description rather than
            // the value stored in the filter.
            Define(e => e.Companies)
                .SetDisplayName(BL.SR.Companies)
                .SetLookupDisplayProperty<Company2Rec>(e => e.Master.Description)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.BTCs)
                .SetDisplayName(BL.SR.RecBTC)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.Processes)
                .SetDisplayName(BL.SR.Processes)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            // Accounts, Branches and Rules use responsive column setting 2, while the properties
            // around them use 0.
            Define(e => e.Accounts)
                .SetDisplayName(BL.SR.Accounts)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(2).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.Branches)
                .SetDisplayName(BL.SR.BankBranches)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(2).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.Rules)
                .SetDisplayName(BL.SR.Rule)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(2).SetGroup(propertyGroupSimpleFields1);
            // DateFilterType, Period, DimentionForStats, DefaultView and LayoutId set no display
            // name, so their captions come from whatever the base configurator applies by default.
            Define(e => e.DateFilterType)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.Period)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);

            // DateFrom and DateTo are both marked required and typed as Date, so the form needs
            // both bounds of the range.
            Define(e => e.DateFrom)
                .SetDisplayName(MiroLin.Tech.BL.SR.FromDate)
                .SetRequired()
                .SetDataType(DataType.Date)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.DateTo)
                .SetDisplayName(MiroLin.Tech.BL.SR.ToDate)
                .SetRequired()
                .SetDataType(DataType.Date)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.DimentionForStats)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            Define(e => e.DefaultView)
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
            // LayoutId is given string as its fake type and Text as its data type, so it is shown
            // and edited as plain text.
            Define(e => e.LayoutId)
                .SetDataType(DataType.Text)
                .SetFakeType(typeof(string))
                .SetPropertyOrder(++order)
                .SetResponsiveColumnSettingOrder(0).SetGroup(propertyGroupSimpleFields1);
        }
    } 
    #endregion
}
