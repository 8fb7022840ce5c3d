/*
 * Lays out the UserValidator edit form on a single General page, split into a General group and an
 * Activate-for group. Each group uses a responsive Bootstrap grid. A running counter gives every
 * field its display order in the order it is declared. The Conds multiselect depends on the chosen
 * ClassId in two ways: through a declared property filter, and through a base64-encoded JSON rule
 * attached as an HTML attribute that points at the Entity_ClassId element. TargetUserProperty also
 * takes its tree from the ClassId path.
 */
using System;
using BRADEREX.Administration.Web.Models.UserValidator;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Text;

namespace BRADEREX.Administration.Web.Models.UserValidator
{
    public class UserValidatorViewModelConfigurator : VMConfigurator<UserValidatorVM, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, and the definitions below are added on top of it.
            base.InitializeCustomDisplay();
            var pageGroup = new PageGroup();
            var pageGeneral = new Page(() => SR.General);
            // SetResponsiveColumnSettingOrder picks an entry from this array by index. 0 gives
            // Col4, 1 gives Col6, 2 gives Col12 and 3 gives Col2 for the first width argument. The
            // other three widths are always Col12, so those layouts take the full row.
            var responsiveRow = new[]
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))
            };

            var groupGeneral = new PropertyGroup(() => SR.General,
                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, responsiveRow), string.Empty);

            // The post-increment numbers the fields from 0 in declaration order: Code 0,
            // Description 1, ClassId 2, Conds 3, LogicOp 4 and so on up to TargetUserProperty 10.
            // Putting a Define in between shifts every field after it.
            int i = 0;
            
            #region Поля
            Define(x => x.Code)
                .SetPropertyOrder(i++)
                .SetGroup(groupGeneral)
                .SetPageToGroup(pageGroup, pageGeneral)
                .SetResponsiveColumnSettingOrder(0)
                ;
            Define(x => x.Description)
                .SetPropertyOrder(i++)
                .SetGroup(groupGeneral)
                .SetPageToGroup(pageGroup, pageGeneral)
                .SetResponsiveColumnSettingOrder(0)
                ;
            // ClassId picks from the types tree and is marked required. Conds and
            // TargetUserProperty below both depend on its value.
            Define(x => x.ClassId)
               .SetPropertyOrder(i++)
               .SetGroup(groupGeneral)
               .SetPageToGroup(pageGroup, pageGeneral)
               .SetResponsiveColumnSettingOrder(0)
               .SetDropDownTree(() => DropDownTreeHelper.GetTypesTree(false), false)
               .SetAdditionalHtmlAttributes(new { style = "width:100%;", @class = "form-control" })
               .SetLabelRequired()
               ;

            // The descriptor is kept in a variable so the second chain below keeps configuring the
            // same Conds field.
            var condsDescriptor = Define(e => e.Conds)
               .SetPropertyOrder(i++)
               .SetGroup(groupGeneral)
               .SetPageToGroup(pageGroup, pageGeneral)
               .SetResponsiveColumnSettingOrder(0)
               .SetKendoMultiSelect()
               ;

            // Offered EntityCondition items are limited to those whose ClassId equals this
            // validator's ClassId, using the Equal operator.
            condsDescriptor
               .SetPropertyFilteredBy(PropertyPathInfo.New<MiroLin.Tech.BL.Validation.UserValidator>(x => x.ClassId), PropertyPathInfo.New<EntityCondition>(x => x.ClassId), null, "Equal", false, false)
               .SetAdditionalHtmlAttributes(new
               {
                   subproperties = Convert.ToBase64String(
                       Encoding.UTF8.GetBytes(
                       "[ {\"subproperty\":[\"17eb5da6-595f-482a-ae26-adcddac02243#ClassId\"],\"targetid\":\"Entity_ClassId\",\"independent\":\"False\",\"inOrGroup\":\"False\",\"orGroupNumber\":\"0\",\"isNot\":\"False\",\"operator\":\"Equal\"}]"))
               })
               .SetDisplayName(SR.IfConditions)
               .SetUIHint(MiroLin.Tech.BL.SR.UserValidator_Conds_Hint)
               ;
            
            // Index 3 puts LogicOp in the Col2 setting.
            Define(e => e.LogicOp)
               .SetPropertyOrder(i++)
               .SetGroup(groupGeneral)
               .SetPageToGroup(pageGroup, pageGeneral)
               .SetResponsiveColumnSettingOrder(3);
            Define(e => e.ConditionResultValue)
               .SetPropertyOrder(i++)
               .SetGroup(groupGeneral)
               .SetPageToGroup(pageGroup, pageGeneral)
               .SetResponsiveColumnSettingOrder(3)
               .SetDisplay(false, false, null, null, "Is", 10000);
            Define(e => e.Behaviour)
               .SetPropertyOrder(i++)
               .SetGroup(groupGeneral)
               .SetPageToGroup(pageGroup, pageGeneral)
               .SetResponsiveColumnSettingOrder(0)
               .SetDisplay(false, false, null, null, "Than", 10000);
            // Index 2 gives Message the full-width Col12 setting.
            Define(e => e.Message)
               .SetPropertyOrder(i++)
               .SetGroup(groupGeneral)
               .SetPageToGroup(pageGroup, pageGeneral)
               .SetResponsiveColumnSettingOrder(2)
               .SetDisplay(false, false, null, null, "WithMessage", 10000);

            // This grid has a single setting, so index 0 is the only valid choice for fields in
            // the Activate-for group, and all three of them use it.
            var responsiveRow1 = new[]
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
            };
            var groupFieldForActiveActuate = new PropertyGroup(() => SR.ActivateFor,
                new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, responsiveRow1), string.Empty);

            Define(e => e.TargetUsers)
                .SetPropertyOrder(i++)
                .SetGroup(groupFieldForActiveActuate)
                .SetPageToGroup(pageGroup, pageGeneral)
                .SetResponsiveColumnSettingOrder(0)
                .SetKendoMultiSelect()
                ;
            Define(e => e.TargetUserRoles)
                .SetPropertyOrder(i++)
                .SetGroup(groupFieldForActiveActuate)
                .SetPageToGroup(pageGroup, pageGeneral)
                .SetResponsiveColumnSettingOrder(0)
                .SetKendoMultiSelect()
                ;
            // Index 0 here refers to responsiveRow1, not the General grid. The entity tree is
            // driven by the UserValidator ClassId path, so its choices depend on the class
            // selected above.
            Define(e => e.TargetUserProperty)
                .SetPropertyOrder(i++)
                .SetGroup(groupFieldForActiveActuate)
                .SetPageToGroup(pageGroup, pageGeneral)
                .SetResponsiveColumnSettingOrder(0)
                .SetDropDownEntityTree(PropertyPathInfo.New<MiroLin.Tech.BL.Validation.UserValidator>(x => x.ClassId))
                .SetGroup(groupFieldForActiveActuate)
                ;
            #endregion
        }
    }
}
