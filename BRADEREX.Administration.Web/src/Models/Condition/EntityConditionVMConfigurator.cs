/*
 * Sets up how the EntityConditionVM form shows and edits a condition entity's properties. The
 * configurator supplies a routing caption from the entity's Code. Its InitializeCustomDisplay
 * override registers each property through Define chains and places it in one of two property
 * groups with responsive column widths. The chains also give each property an order and an editor,
 * and hide or skip some properties. A private helper formats advanced-type enum values as a
 * bracketed, comma-separated list.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.Web;
using MiroLin.Tools;
using MiroLin.Tech.BL.Condition;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.Extenders;
using System;
using System.Resources;
using System.Linq.Expressions;
using MiroLin.Tech.BL.DateAndTime;

namespace BRADEREX.Administration.Web.Models.Condition
{
    public class EntityConditionVMConfigurator : ViewModelConfigurator<EntityConditionVM, int>
    {
        
        /// <summary>
        /// Return the CaptionId for each entity to be used in routing.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            // The caption comes from Entity.Code, so two conditions with the same code give the
            // same caption.
            return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }
        
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so the definitions below are applied on top of whatever
            // it registers.
            base.InitializeCustomDisplay();
            // With a start of zero, property orders run from 0 to 10 in the sequence the
            // properties are defined below.
            int orderIndex = 0;
            // The indices 0 to 3 passed to SetResponsiveColumnSettingOrder below line up with
            // these four entries. For example, index 1 gives Col2 in the first width slot and Col6
            // in the second, and index 3 is Col12 in every slot.
            var responsive2_4_0_0 = new[] { new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)), new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)), new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col7, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)), new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)) };
            var generalGroup = new PropertyGroup(() => SR.General, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true), true, null, responsive2_4_0_0), string.Empty, true, true);
            
            Define(x => x.Entity.Code).SetResponsiveColumnSettingOrder(0)
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+0);
            
            Define(x => x.Entity.Description).SetResponsiveColumnSettingOrder(0)
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+1);
            
            // The predefined flag is rendered disabled, so users can see it but not change it.
            Define(x => x.Entity.IsPredefined).SetResponsiveColumnSettingOrder(1)
                .SetAdditionalHtmlAttributes(new
                {
                    disabled = "disabled"
                })
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+2);
            
            Define(x => x.Entity.ShowInFilters).SetResponsiveColumnSettingOrder(1)
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+3);
            
            Define(x => x.Entity.ClassId).SetResponsiveColumnSettingOrder(0)
                .SetDropDownTree(() => DropDownTreeHelper.GetTypesTree(true, false))
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+4);
            
            Define(x => x.Entity.Notes).SetResponsiveColumnSettingOrder(2).SetKendoEditor()
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+5);
            // Hidden inputs keep these values in the posted form without showing them.
            Define(x => x.Entity.FilterParametersStr).SetHiddenInput();
            Define(x => x.Entity.DependsONRootEntity).SetHiddenInput();
            // This uses the CardFilter custom editor in the full-width column setting at index 3.
            Define(x => x.Entity.FilterParameters).SetResponsiveColumnSettingOrder(3)
                .SetCustomDataType("CardFilter")
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+6);
            
            // The is-serverside-condition CSS class tags this checkbox for client-side styling or
            // script hooks.
            Define(x => x.Entity.IsAdvanced).SetResponsiveColumnSettingOrder(1).AddCssClasses("is-serverside-condition")
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+7);
            
            // The advanced panel uses a literal caption, has the AdvancedPanel class, and starts
            // with isActive false.
            var advancedGroup = new PropertyGroup(() => "Advanced settings", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true), true, null, 3, 0), null, true, true, panelCustomClass: "AdvancedPanel", isActive: false);
            
            // Although this is defined after advancedGroup is created, AdvancedType is placed in
            // the general group. Only Schedule and TimeZoneId go into advancedGroup.
            Define(x => x.Entity.AdvancedType).SetResponsiveColumnSettingOrder(2).AddCssClasses("AdvancedType").SetDropDownListEntity(typeof(EntityConditionAdvancedType))
                .SetGroup(generalGroup).SetPropertyOrder(orderIndex+8);
            
            // The lookup is initialised from the condition's Schedule.Code path and the schedule's
            // Code and Description, and it shows each schedule by its Code.
            Define(x => x.Entity.Schedule).SetResponsiveColumnSettingOrder(0).SetInitialisedProperties(PropertyPathInfo.Create<EntityCondition, string>(e => e.Schedule.Code), PropertyPathInfo.Create<Schedule, string>(c => c.Code), PropertyPathInfo.Create<Schedule, string>(c => c.Description))
                .SetLookupDisplayProperty<Schedule>(x => x.Code)
                .SetGroup(advancedGroup).SetPropertyOrder(orderIndex+9);
            
            
            // Both delegates are called only when the list is built. The second one supplies the
            // current time zone as the default item.
            Define(x => x.Entity.TimeZoneId).SetDropDownListSimple(() => TimeZonesHelper.GetTimeZones().Select(tz => new DropDownListItem {Id = tz.Id, Text = tz.DisplayName}).ToList(), () => {var curr = TimeZonesHelper.GetCurrentTimeZone(); return new DropDownListItem {Id = curr.Id, Text = curr.DisplayName};})
                .SetGroup(advancedGroup).SetPropertyOrder(orderIndex+10);
            
            
            // Skipped properties are left out of the generated form entirely.
            Define(x => x.Entity.Owner).SetToSkip();
            Define(x => x.Entity.IsAlreadyMapped).SetToSkip();
            Define(x => x.Entity.UseVMValidationOnModelBind).SetToSkip();
            Define(x => x.Entity.WithExtenders).SetToSkip();
        }
        
        /// <summary>
        /// Each value is followed by a comma, and the last comma is trimmed away, so two values
        /// give "[A,B]" and no values give "[]".
        /// </summary>
        private string GetEnumVals(params EntityConditionAdvancedType[] advancedTypes)
        {
            var sb = PooledStringBuilder.Get();
            sb.Append('[');
            foreach (var advancedType in advancedTypes)
            {
                sb.Append(advancedType.ToStringEnumVal()).Append(',');
            }
            sb.TrimEnd(',');
            sb.Append(']');
            // GetStringAndRelease returns the builder to its pool, so sb must not be used after
            // this call.
            return  PooledStringBuilder.GetStringAndRelease(sb);
        }
        
        public EntityConditionVMConfigurator()
        {
        }
        

    }
}
