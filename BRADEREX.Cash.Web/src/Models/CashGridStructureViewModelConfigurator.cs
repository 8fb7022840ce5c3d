/*
 * Configures the edit form for a cash grid structure. It decides which entity properties are
 * shown, and for each one the page, the property group, the display order and the editor it uses:
 * a lookup, a drop-down, a color editor, a flags enum, a table or the custom rows tree.
 * InitializeCustomDisplay calls the base setup first. It then builds three pages under one page
 * group, creates the property groups as local objects and chains Define or DefineChildItem calls
 * on each property. A single running groupOrder counter numbers every property across all pages.
 * Entity members that should not appear are marked skipped at the end. GetCaptionId takes the
 * form's caption from the entity's Code.
 */
using System;
using System.Linq;
using System.Web;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using BRADEREX.Cash.BL.Setup;
using System.ComponentModel.DataAnnotations;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using MiroLin.BL.Validation;
using ALRIMEX.Web.Main;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Typed on CashGridStructureVM with a long second argument; every selector below reaches the
    /// edited data through the view model's Entity member, so renaming an entity property breaks
    /// the matching Define call at compile time.
    /// </summary>
    public class CashGridStructureViewModelConfigurator : ViewModelConfigurator<CashGridStructureVM, long>
    {

        #region Override Methods    
        /// <summary>
        /// Hands a selector for Entity.Code to the base helper GetCaptionIdFromEntity, which reads
        /// that value from the given entity object; the caption therefore follows the structure's
        /// Code and changes whenever the code is edited.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }
        #endregion

        #region [ InitializeCustomDisplay ]

        /// <summary>
        /// Builds the entire custom layout in one pass. Each property's page, group and order are
        /// fixed by the calls here, so moving a property means changing its SetGroup,
        /// SetPageToGroup and the point where its ++groupOrder runs.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // Runs first so the base setup is in place before the property definitions below are
            // added on top of it.
            base.InitializeCustomDisplay();

            // One page group holds all three pages; every definition below attaches itself to this
            // same instance through SetPageToGroup(general, ...), so a second PageGroup would
            // split the form.
            PageGroup general = new PageGroup(0, true);

            // Pages are numbered by pre-increment: main gets 0, rows gets 1 and colors gets 2, so
            // the pages appear in the order they are created here.
            short pageOrder = 0;
            // Never reset between groups or pages, so property orders rise across the whole form:
            // Code gets 0, IsDefault 1, Profile 2 and so on to the last color field. Inserting a
            // property needs only its own ++groupOrder at the right place, and the later
            // properties shift automatically.
            short groupOrder = 0;

            // Page captions are lambdas, so the resource text is read each time the caption is
            // evaluated rather than once here; this lets the text follow the current culture.
            Page main = new Page(() => ALRIMEX.Web.Main.SR.General, pageOrder, true);
            Page rows = new Page(() => BL.SR.Rows, ++pageOrder);
            Page colors = new Page(() => SR.Colors, ++pageOrder);

            // Untitled group (null caption) that holds the plain settings of the main page, from
            // Code down to FrozenColumn.
            PropertyGroup gr = new PropertyGroup(null, false, string.Empty, true, true, true, null);

            // Code takes groupOrder without incrementing it, so it gets order 0 and is the first
            // field of the form.
            Define(x => x.Entity.Code)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(groupOrder);

            Define(e => e.Entity.IsDefault).SetGroup(gr).SetPageToGroup(general, main).SetPropertyOrder(++groupOrder);

            // The Profile lookup shows UserProfile.Code as its text. The filter lambda resolves
            // IUserProfileRepository from the container only when it is invoked, so the candidate
            // profiles come from GetCurrentUserProfilesAsFilterParameters at that moment, not when
            // this configuration is built.
            Define(e => e.Entity.Profile)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(++groupOrder)
                .SetLookupDisplayProperty<UserProfile>(e => e.Code)
                .SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());

            Define(e => e.Entity.Type)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(++groupOrder);
            Define(e => e.Entity.ShowCodeDescr)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(++groupOrder);

            Define(e => e.Entity.HideHolidays)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(++groupOrder);

            Define(e => e.Entity.HideTechRow)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(++groupOrder);

            Define(e => e.Entity.FrozenRow)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(++groupOrder);

            Define(e => e.Entity.FrozenColumn)
                .SetGroup(gr)
                .SetPageToGroup(general, main)
                .SetPropertyOrder(++groupOrder);

            // First titled group on the rows page; it holds only the rows tree editor.
            PropertyGroup rowsGroup = new PropertyGroup(() => BL.SR.Rows, true, null, true, true, true, null);

            // Rows uses the custom "CashGridRows" editor. GetStructureTree is passed as a method
            // group, so the tree is produced when the editor asks for it, not here.
            Define(e => e.Entity.Rows)
                .SetGroup(rowsGroup)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder)
                .SetCashGridRows(CashGridStructureHelper.GetStructureTree)
                .SetCustomDataType("CashGridRows");

            // Groupings get their own titled group on the rows page, after the rows tree.
            PropertyGroup groupings = new PropertyGroup(() => BL.SR.Groupings, true, null, true, true, true, null);

            // Shown as a table; its columns come from the DefineChildItem calls for
            // CashGridGrouping that follow.
            Define(e => e.Entity.Groupings)
                .SetGroup(groupings)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder)
               .SetCustomType(CustomType.Table, true, false);

            // Layout builder for the cells of the grouping table; account groupings build their
            // own separate instance below instead of sharing this one.
            ResponsiveGridLayoutBuilder responsiveGrid =
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0);

            // Shared by every child column of Groupings, so all of its Order, Type and Id cells
            // are laid out by responsiveGrid.
            PropertyGroup grGroupings = new PropertyGroup(null, responsiveGrid, string.Empty, false, false, "bottom-0", true, null);

            // Child definitions name the parent collection (Entity.Groupings) and then the member
            // of each CashGridGrouping row, here its Order.
            DefineChildItem<CashGridGrouping, int>(e => e.Entity.Groupings, r => r.Order)
                .SetGroup(grGroupings)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder);

            // Type is edited with a drop-down whose entries come from the CashGridGroupingType
            // enum.
            DefineChildItem<CashGridGrouping, CashGridGroupingType>(e => e.Entity.Groupings, r => r.Type)

                .SetDropDownListEntity(typeof(CashGridGroupingType))
                .SetGroup(grGroupings)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder);
            // Id is kept as a hidden input so each table row still carries its identity when the
            // form is posted; removing it would leave rows without their Id.
            DefineChildItem<CashGridGrouping, long>(e => e.Entity.Groupings, r => r.Id)
                .SetGroup(grGroupings)
                .SetPageToGroup(general, rows)
                .SetHiddenInput(false, true)
                .SetPropertyOrder(++groupOrder);
            // Owner refers back to a CashGridStructure, the object being edited, so it is skipped
            // rather than rendered inside every row.
            DefineChildItem<CashGridGrouping, CashGridStructure>(e => e.Entity.Groupings, r => r.Owner)
               .SetToSkip(true);


            // AccountsGroupings
            PropertyGroup accountsGroupings = new PropertyGroup(() => BL.SR.AccountsGroupings, true, null, true, true, true, null);

            // HideAccRows is placed in the account groupings group before the table itself, so the
            // flag appears above the table it relates to.
            Define(e => e.Entity.HideAccRows)
                .SetGroup(accountsGroupings)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder);

            // Same table pattern as Groupings, applied to the AccountsGroupings collection with
            // its own group and child columns.
            Define(e => e.Entity.AccountsGroupings)
                .SetGroup(accountsGroupings)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder)
               .SetCustomType(CustomType.Table, true, false);

            // Separate builder instance for the account groupings table, mirroring the one made
            // for Groupings.
            ResponsiveGridLayoutBuilder responsiveAccGrid =
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0);

            PropertyGroup accGridGroupings = new PropertyGroup(null, responsiveAccGrid, string.Empty, false, false, "bottom-0", true, null);

            // Order column of each CashGridAccountsGrouping row, numbered on from the same global
            // counter.
            DefineChildItem<CashGridAccountsGrouping, int>(e => e.Entity.AccountsGroupings, r => r.Order)
                .SetGroup(accGridGroupings)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder);

            DefineChildItem<CashGridAccountsGrouping, CashGridAccountsGroupingType>(e => e.Entity.AccountsGroupings, r => r.Type)
                .SetDropDownListEntity(typeof(CashGridGroupingType))
                .SetGroup(accGridGroupings)
                .SetPageToGroup(general, rows)
                .SetPropertyOrder(++groupOrder);
            // Hidden Id so that account grouping rows keep their identity on post-back, as with
            // Groupings.
            DefineChildItem<CashGridAccountsGrouping, long>(e => e.Entity.AccountsGroupings, r => r.Id)
                .SetGroup(accGridGroupings)
                .SetPageToGroup(general, rows)
                .SetHiddenInput(false, true)
                .SetPropertyOrder(++groupOrder);
            // The row's Owner points back to the parent CashGridStructure and is skipped for the
            // same reason as in Groupings.
            DefineChildItem<CashGridAccountsGrouping, CashGridStructure>(e => e.Entity.AccountsGroupings, r => r.Owner)
               .SetToSkip(true);

            // Day
            PropertyGroup grDay = new PropertyGroup(() => BL.SR.Day, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), string.Empty, true, true, "bottom-0", true, null);

            // From here on everything goes to the colors page. Here the order is set before the
            // group in the chain; the setters are the same as above, only called in a different
            // order.
            Define(e => e.Entity.ColorCurrentDay)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grDay)
                .SetCustomDataType("Color");
            Define(e => e.Entity.ColorHoliday)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grDay)
                .SetCustomDataType("Color");

            // Each status group below holds three fields: a fore color and a back color, both
            // given the "Color" editor, and a font style shown as a flags enum.
            PropertyGroup grOriginal = new PropertyGroup(() => BL.SR.CashFlowStatus_Original, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.StOForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grOriginal)
                .SetCustomDataType("Color");
            Define(e => e.Entity.StOBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grOriginal)
                .SetCustomDataType("Color");
            // Font style is edited as a flags enum, and SetRequired(false, ...) makes it optional,
            // so the field may be left with no flag chosen.
            Define(e => e.Entity.StOFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grOriginal)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);


            // Confirmed status group, built with the same layout arguments as the original status
            // group.
            PropertyGroup grConfirmed = new PropertyGroup(() => BL.SR.CashFlowStatus_Confirmed, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);


            Define(e => e.Entity.StCForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grConfirmed)
                .SetCustomDataType("Color");
            Define(e => e.Entity.StCBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grConfirmed)
                .SetCustomDataType("Color");
            Define(e => e.Entity.StCFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grConfirmed)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);


            // Actual status group, again the same three-field pattern.
            PropertyGroup grActual = new PropertyGroup(() => BL.SR.CashFlowStatus_Actual, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.StAForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grActual)
                .SetCustomDataType("Color");
            Define(e => e.Entity.StABackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grActual)
                .SetCustomDataType("Color");
            Define(e => e.Entity.StAFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grActual)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);

            // The header caption comes from MiroLin.Tech.BL.SR, not from the cash module's BL.SR
            // that the other groups use.
            PropertyGroup grHeader = new PropertyGroup(() => MiroLin.Tech.BL.SR.Header, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.HeaderForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grHeader)
                .SetCustomDataType("Color");
            Define(e => e.Entity.HeaderBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grHeader)
                .SetCustomDataType("Color");
            Define(e => e.Entity.HeaderFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grHeader)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);

            // Initial group, same fore color, back color and style triple.
            PropertyGroup grInitial = new PropertyGroup(() => BL.SR.Initial, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.InitialForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grInitial)
                .SetCustomDataType("Color");
            Define(e => e.Entity.InitialBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grInitial)
                .SetCustomDataType("Color");
            Define(e => e.Entity.InitialFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grInitial)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);

            // Operating group, same triple.
            PropertyGroup grOperating = new PropertyGroup(() => BL.SR.Operating, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.OperatingForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grOperating)
                .SetCustomDataType("Color");
            Define(e => e.Entity.OperatingBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grOperating)
                .SetCustomDataType("Color");
            Define(e => e.Entity.OperatingFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grOperating)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);

            // Final group; besides the usual triple it also holds ColorNegFinal.
            PropertyGroup grFinal = new PropertyGroup(() => BL.SR.Final, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.FinalForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinal)
                .SetCustomDataType("Color");
            Define(e => e.Entity.FinalBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinal)
                .SetCustomDataType("Color");
            Define(e => e.Entity.FinalFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinal)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);
            // Takes its label from the shared ColorNegative resource and, unlike the fields next
            // to it, is not given the "Color" custom data type.
            Define(e => e.Entity.ColorNegFinal)
                .SetDisplayName(MiroLin.Tech.BL.SR.ColorNegative)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinal);

            // Group row colors and style, same triple.
            PropertyGroup grGroupRow = new PropertyGroup(() => BL.SR.GroupRow, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.GroupRowForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grGroupRow)
                .SetCustomDataType("Color");
            Define(e => e.Entity.GroupRowBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grGroupRow)
                .SetCustomDataType("Color");
            Define(e => e.Entity.GroupRowFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grGroupRow)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);

            // Data row colors and style, same triple.
            PropertyGroup grDataRow = new PropertyGroup(() => BL.SR.DataRow, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.DataRowForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grDataRow)
                .SetCustomDataType("Color");
            Define(e => e.Entity.DataRowBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grDataRow)
                .SetCustomDataType("Color");
            Define(e => e.Entity.DataRowFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grDataRow)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);

            // Authorization limit row colors and style, same triple.
            PropertyGroup grAuthLimit = new PropertyGroup(() => BL.SR.AuthorizationLimit, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.AuthLimitRowForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grAuthLimit)
                .SetCustomDataType("Color");
            Define(e => e.Entity.AuthLimitRowBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grAuthLimit)
                .SetCustomDataType("Color");
            Define(e => e.Entity.AuthLimitRowFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grAuthLimit)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);

            // Final availability row group; like the Final group, it ends with an extra ColorNegFA
            // field.
            PropertyGroup grFinalAvailabilityRow = new PropertyGroup(() => BL.SR.FinalAvailability, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, "bottom-0", true, null);

            Define(e => e.Entity.FinalAvailabilityRowForeColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinalAvailabilityRow)
                .SetCustomDataType("Color");
            Define(e => e.Entity.FinalAvailabilityRowBackColor)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinalAvailabilityRow)
                .SetCustomDataType("Color");
            Define(e => e.Entity.FinalAvailabilityRowFStyle)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinalAvailabilityRow)
                .SetFlagsEnum(true, false, 0, false, true)
                .SetRequired(false, false, null, null, null);
            // Same treatment as ColorNegFinal: ColorNegative label, no "Color" data type, and
            // placed in the final availability group.
            Define(e => e.Entity.ColorNegFA)
                .SetDisplayName(MiroLin.Tech.BL.SR.ColorNegative)
                .SetPropertyOrder(++groupOrder)
                .SetPageToGroup(general, colors)
                .SetGroup(grFinalAvailabilityRow);

            // These entity members are kept out of the generated form. Each Define call here only
            // marks its member as skipped and gives it no page, group or order.
            Define(e => e.Entity.StO).SetToSkip(true);
            Define(e => e.Entity.StC).SetToSkip(true);
            Define(e => e.Entity.StA).SetToSkip(true);
            Define(e => e.Entity.Header).SetToSkip(true);
            Define(e => e.Entity.Initial).SetToSkip(true);
            Define(e => e.Entity.Operating).SetToSkip(true);
            Define(e => e.Entity.Final).SetToSkip(true);
            Define(e => e.Entity.GroupRow).SetToSkip(true);
            Define(e => e.Entity.DataRow).SetToSkip(true);
            Define(e => e.Entity.AuthLimitRow).SetToSkip(true);
            Define(e => e.Entity.FinalAvailabilityRow).SetToSkip(true);
            Define(e => e.Entity.BalanceRows).SetToSkip(true);
            Define(e => e.Entity.Owner).SetToSkip(true);
            Define(e => e.Entity.Default).SetToSkip(true);
            Define(e => e.Entity.WithExtenders).SetToSkip(true);

        }
        #endregion
    }
}
