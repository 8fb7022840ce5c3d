/*
 * Builds the edit-form layout for a cash grid structure view model, whose key is a long, by
 * registering each entity property once inside InitializeCustomDisplay. The properties are spread
 * over three tabs of one page group: general settings, account groupings with balance rows, and
 * colours. The two collection properties, AccountsGroupings and BalanceRows, are shown as grid
 * views, and their child columns are described through DefineChildItem. A single counter runs
 * through every displayed property in source order and gives each one its sort position, while
 * hidden and skipped properties take no position. GetCaptionId works on its own and takes the
 * caption from the entity's Code.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Balances
{
    /// <summary>
    /// Configurator bound to CashGridStructureVM with a long key; all layout work happens in the
    /// InitializeCustomDisplay override.
    /// </summary>
    public class CashBalanceGridStructureViewModelConfigurator : ViewModelConfigurator<CashGridStructureVM, long>
    {
        /// <summary>
        /// Passes an expression that selects Entity.Code to the base helper, so the caption id
        /// comes from the structure's code rather than from its numeric key.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        /// <summary>
        /// Every definition here depends on the order of statements, because the shared counters
        /// are advanced with pre-increment as the code runs from top to bottom.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base configuration runs first, so the definitions below come after anything the
            // base registers.
            base.InitializeCustomDisplay();

            // All three tabs belong to this one page group, which every displayed property passes
            // to SetPageToGroup together with its tab.
            var pGenaral = new PageGroup(0);
            // The page counter gives the tabs the orders General 0, Groupings 1 and Colors 2, and
            // only General passes true as its third argument.
            int pGenaralPageOrder = 0;
            // Shared sort counter for every displayed property on all tabs. Code takes 0, and each
            // later displayed property uses ++ to take the next value, ending at DataRowFStyle
            // with 23. Inserting a property in the middle shifts every position after it.
            int pGenaralPageGroupOrder = 0;
            // Titles are passed as lambdas, so the resource text is read when the lambda is called
            // and not when the tab is built.
            var tabGeneral = new Page(() => ALRIMEX.Web.Main.SR.General, pGenaralPageOrder, true);
            var tabGroupings = new Page(() => BRADEREX.Cash.BL.SR.Groupings, ++pGenaralPageOrder, false);
            var tabColors = new Page(() => SR.Colors, ++pGenaralPageOrder, false);

            var propGeneralCommon = new PropertyGroup();
            Define(x => x.Entity.Code)
                .SetGroup(propGeneralCommon)
                .SetPageToGroup(pGenaral, tabGeneral)
                .SetPropertyOrder(pGenaralPageGroupOrder);

            Define(x => x.Entity.IsDefault)
                .SetGroup(propGeneralCommon)
                .SetPageToGroup(pGenaral, tabGeneral)
                .SetPropertyOrder(++pGenaralPageGroupOrder);
                
            // Profile is a UserProfile lookup whose entries display their Code. The filter lambda
            // resolves the repository from the container only when the filter is evaluated, so the
            // current user's profiles are read at that point and not during configuration.
            Define(x => x.Entity.Profile)
                .SetGroup(propGeneralCommon)
                .SetPageToGroup(pGenaral, tabGeneral)
                .SetPropertyOrder(++pGenaralPageGroupOrder)
                .SetLookupDisplayProperty<UserProfile>(e => e.Code)
                .SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
                
            
            // These five properties are marked as hidden inputs with no group or order, so they do
            // not advance the sort counter.
            Define(x => x.Entity.Type)
                .SetHiddenInput();
            Define(x => x.Entity.ShowCodeDescr)
                .SetHiddenInput();
            Define(x => x.Entity.HideTechRow)
                .SetHiddenInput();
            Define(x => x.Entity.FrozenColumn)
                .SetHiddenInput();
            Define(x => x.Entity.FrozenRow)
                .SetHiddenInput();

            // HideHolidays joins the general group after the hidden inputs and takes order 3.
            Define(x => x.Entity.HideHolidays)
                .SetGroup(propGeneralCommon)
                .SetPageToGroup(pGenaral, tabGeneral)
                .SetPropertyOrder(++pGenaralPageGroupOrder);


            // Rows and Groupings are skipped. The groupings tab uses AccountsGroupings and
            // BalanceRows instead.
            Define(x => x.Entity.Rows).SetToSkip();
            Define(x => x.Entity.Groupings).SetToSkip();

            var propAccGroupings = new PropertyGroup(
                () => BRADEREX.Cash.BL.SR.AccountsGroupings,
                true,
                null,
                true,
                true,
                true,
                null);
            // HideAccRows (order 4) and the AccountsGroupings grid (order 5) share the titled
            // account-groupings group on the Groupings tab.
            Define(x => x.Entity.HideAccRows)
               .SetGroup(propAccGroupings)
               .SetPageToGroup(pGenaral, tabGroupings)
               .SetPropertyOrder(++pGenaralPageGroupOrder);

            Define(x => x.Entity.AccountsGroupings)
                .SetCustomType(CustomType.GridView)
                .SetGroup(propAccGroupings)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);
            // Layout for the child columns of the AccountsGroupings grid. The balance grid below
            // builds its own builder and group with the same arguments rather than reusing these
            // objects.
            var responcePropGroup = new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0);
            var gridPropertyGroup = new PropertyGroup(
                null,
                responcePropGroup,
                string.Empty,
                false,
                false,
                "bottom-0",
                true);
         

            // Child columns of AccountsGroupings are keyed by the collection expression plus the
            // column selector. Order, Type and Id take the positions 6, 7 and 8.
            DefineChildItem<CashGridAccountsGrouping, int>(e => e.Entity.AccountsGroupings, r => r.Order)
                .SetGroup(gridPropertyGroup)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);

            // Type is rendered as a drop-down whose entries come from the enum type passed here.
            DefineChildItem<CashGridAccountsGrouping, CashGridAccountsGroupingType>(e => e.Entity.AccountsGroupings, r => r.Type)
                .SetDropDownListEntity(typeof(CashGridGroupingType))
                .SetGroup(gridPropertyGroup)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);

            // The child Id is defined with SetHiddenInput(false) and still receives a group and a
            // position.
            DefineChildItem<CashGridAccountsGrouping, long>(e => e.Entity.AccountsGroupings, r => r.Id)
                .SetHiddenInput(false)
                .SetGroup(gridPropertyGroup)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);

            // Owner is skipped on the child rows, so the grid shows no column for the back
            // reference to the parent structure.
            DefineChildItem<CashGridAccountsGrouping, CashGridStructure>(e => e.Entity.AccountsGroupings, r => r.Owner)
                .SetToSkip();

            var propBalanceGrid = new PropertyGroup(
                () => SR.BalancesGridTitle,
                true,
                null,
                true,
                true,
                true,
                null);

            // BalanceRows is a second grid on the same Groupings tab, placed after the
            // account-grouping columns at order 9.
            Define(x => x.Entity.BalanceRows)
                .SetCustomType(CustomType.GridView)
                .SetGroup(propBalanceGrid)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);

            var balanceResponcePropGroup = new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0);
            var balanceGridPropertyGroup = new PropertyGroup(
                null,
                balanceResponcePropGroup,
                string.Empty,
                false,
                false,
                "bottom-0",
                true);

            // The balance-row columns Order, Type and Id take the positions 10, 11 and 12. AFType
            // and Owner are skipped and take no position.
            DefineChildItem<CashGridBalanceRow, int>(e => e.Entity.BalanceRows, r => r.Order)
                .SetGroup(balanceGridPropertyGroup)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);

            // Unlike the account-grouping Type, the drop-down enum passed here is the property's
            // own type, CashGridBalanceType.
            DefineChildItem<CashGridBalanceRow, CashGridBalanceType>(e => e.Entity.BalanceRows, r => r.Type)
                .SetDropDownListEntity(typeof(CashGridBalanceType))
                .SetGroup(balanceGridPropertyGroup)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);

            DefineChildItem<CashGridBalanceRow, CashGridAFBalanceType>(e => e.Entity.BalanceRows, r => r.AFType)
                .SetToSkip();

            DefineChildItem<CashGridBalanceRow, long>(e => e.Entity.BalanceRows, r => r.Id)
                .SetHiddenInput(false)
                .SetGroup(balanceGridPropertyGroup)
                .SetPageToGroup(pGenaral, tabGroupings)
                .SetPropertyOrder(++pGenaralPageGroupOrder);

            DefineChildItem<CashGridBalanceRow, CashGridStructure>(e => e.Entity.BalanceRows, r => r.Owner)
                .SetToSkip();


            // The Day group holds two colour properties and passes 2 to its layout builder. The
            // header, group-row and data-row groups below each hold three properties and pass 3.
            var propertyGroupDay = new PropertyGroup(
                () => BRADEREX.Cash.BL.SR.Day,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0),
                string.Empty,
                true,
                true,
                "bottom-0",
                true);

            // Colour properties get the custom data type "Color". ColorCurrentDay and ColorHoliday
            // take the positions 13 and 14.
            Define(x => x.Entity.ColorCurrentDay)
                .SetGroup(propertyGroupDay)
                .SetPageToGroup(pGenaral, tabColors)
                .SetPropertyOrder(++pGenaralPageGroupOrder)                
                .SetCustomDataType("Color");

            Define(x => x.Entity.ColorHoliday)
                .SetGroup(propertyGroupDay)
                .SetPageToGroup(pGenaral, tabColors)
                .SetPropertyOrder(++pGenaralPageGroupOrder)
                .SetCustomDataType("Color");


            // The header group holds fore colour, back colour and font style at the positions 15,
            // 16 and 17.
            var propertyGroupHeader = new PropertyGroup(
                () => MiroLin.Tech.BL.SR.Header,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 3, 0),
                string.Empty,
                true,
                true,
                "bottom-0",
                true);

            Define(x => x.Entity.HeaderForeColor)
            .SetGroup(propertyGroupHeader)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
            .SetCustomDataType("Color");

            Define(x => x.Entity.HeaderBackColor)
            .SetGroup(propertyGroupHeader)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
            .SetCustomDataType("Color");

            // The font-style properties are marked as flags enums, so several values can be
            // combined, and they are made optional with SetRequired(false).
            Define(x => x.Entity.HeaderFStyle)
                    .SetGroup(propertyGroupHeader)
                    .SetPageToGroup(pGenaral, tabColors)
                    .SetPropertyOrder(++pGenaralPageGroupOrder)
                    .SetRequired(false)
                    .SetFlagsEnum();
                

            // The group-row styling follows the same pattern as the header and takes the positions
            // 18, 19 and 20.
            var grPropertyGroupHeader = new PropertyGroup(
              () => BRADEREX.Cash.BL.SR.GroupRow,
              new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 3, 0),
              string.Empty,
              true,
              true,
              "bottom-0",
              true);

            Define(x => x.Entity.GroupRowForeColor)
            .SetGroup(grPropertyGroupHeader)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
            .SetCustomDataType("Color");

            Define(x => x.Entity.GroupRowBackColor)
            .SetGroup(grPropertyGroupHeader)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
            .SetCustomDataType("Color");

            Define(x => x.Entity.GroupRowFStyle)
            .SetGroup(grPropertyGroupHeader)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
                    .SetRequired(false)
                    .SetFlagsEnum();
            


            // The data-row styling takes the last positions, 21, 22 and 23.
            var dataRowPropertyGroup = new PropertyGroup(
              () => BRADEREX.Cash.BL.SR.DataRow,
              new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 3, 0),
              string.Empty,
              true,
              true,
              "bottom-0",
              true);

            Define(x => x.Entity.DataRowForeColor)
            .SetGroup(dataRowPropertyGroup)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
            .SetCustomDataType("Color");

            Define(x => x.Entity.DataRowBackColor)
            .SetGroup(dataRowPropertyGroup)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
            .SetCustomDataType("Color");

            Define(x => x.Entity.DataRowFStyle)
            .SetGroup(dataRowPropertyGroup)
            .SetPageToGroup(pGenaral, tabColors)
            .SetPropertyOrder(++pGenaralPageGroupOrder)
                    .SetRequired(false)
                    .SetFlagsEnum();
            

            // The remaining style triples (StO, StC, StA, Initial, Operating, Final, AuthLimitRow,
            // FinalAvailabilityRow) are all skipped, so the Colors tab edits only the day, header,
            // group-row and data-row styles.
            Define(x => x.Entity.StOForeColor).SetToSkip();
            Define(x => x.Entity.StOBackColor).SetToSkip();
            Define(x => x.Entity.StOFStyle).SetToSkip();

            Define(x => x.Entity.StCForeColor).SetToSkip();
            Define(x => x.Entity.StCBackColor).SetToSkip();
            Define(x => x.Entity.StCFStyle).SetToSkip();

            Define(x => x.Entity.StAForeColor).SetToSkip();
            Define(x => x.Entity.StABackColor).SetToSkip();
            Define(x => x.Entity.StAFStyle).SetToSkip();

            Define(x => x.Entity.InitialForeColor).SetToSkip();
            Define(x => x.Entity.InitialBackColor).SetToSkip();
            Define(x => x.Entity.InitialFStyle).SetToSkip();

            Define(x => x.Entity.OperatingForeColor).SetToSkip();
            Define(x => x.Entity.OperatingBackColor).SetToSkip();
            Define(x => x.Entity.OperatingFStyle).SetToSkip();

            Define(x => x.Entity.FinalForeColor).SetToSkip();
            Define(x => x.Entity.FinalBackColor).SetToSkip();
            Define(x => x.Entity.FinalFStyle).SetToSkip();

            Define(x => x.Entity.AuthLimitRowForeColor)
           .SetToSkip();
            Define(x => x.Entity.AuthLimitRowBackColor).SetToSkip();
            Define(x => x.Entity.AuthLimitRowFStyle).SetToSkip();

            Define(x => x.Entity.FinalAvailabilityRowForeColor).SetToSkip();
            Define(x => x.Entity.FinalAvailabilityRowBackColor).SetToSkip();
            Define(x => x.Entity.FinalAvailabilityRowFStyle).SetToSkip();

            Define(x => x.Entity.ColorNegFinal).SetToSkip();
            Define(x => x.Entity.ColorNegFA).SetToSkip();

            // The row-level properties whose names match the style prefixes above are skipped as
            // well.
            Define(x => x.Entity.StO).SetToSkip();
            Define(x => x.Entity.StC).SetToSkip();
            Define(x => x.Entity.StA).SetToSkip();
            Define(x => x.Entity.Header).SetToSkip();
            Define(x => x.Entity.Initial).SetToSkip();
            Define(x => x.Entity.Operating).SetToSkip();
            Define(x => x.Entity.Final).SetToSkip();
            Define(x => x.Entity.GroupRow).SetToSkip();
            Define(x => x.Entity.DataRow).SetToSkip();
            Define(x => x.Entity.AuthLimitRow).SetToSkip();
            Define(x => x.Entity.FinalAvailabilityRow).SetToSkip();

            // Owner, Default and WithExtenders are skipped, which ends the property list without
            // advancing the counter past 23.
            Define(x => x.Entity.Owner).SetToSkip();
            Define(x => x.Entity.Default).SetToSkip();
            Define(x => x.Entity.WithExtenders).SetToSkip();
        }
    }
}
