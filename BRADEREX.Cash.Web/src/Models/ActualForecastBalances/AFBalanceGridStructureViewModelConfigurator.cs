/*
 * Builds the edit-form layout for a CashGridStructureVM by registering display metadata for each
 * entity property. All visible properties sit in one page group, spread over three pages (general
 * settings, rows, colors), each inside a property group that sets its caption and layout. A single
 * counter gives every shown property, including child-grid columns, one running display position.
 * Properties that are only hidden or skipped never advance that counter. GetCaptionId supplies the
 * record's caption from its Code.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.ViewModelConfiguration;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;

namespace BRADEREX.Cash.Web.Models.ActualForecastBalances
{
    public class AFBalanceGridStructureViewModelConfigurator : ViewModelConfigurator<CashGridStructureVM, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The selector reads Code from the wrapped entity. The base helper applies it to the
            // untyped object passed in, so callers need not cast.
            return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // Base setup runs first, and every Define below is registered after whatever the base
            // class sets up.
            base.InitializeCustomDisplay();

            // One page group with id 0 holds every page defined below, so each visible property
            // pairs this group with one of the three pages.
            var genGroup = new PageGroup(0, true);
            // The pages are numbered with prefix increments, so general gets 0, rows gets 1 and
            // colors gets 2. Inserting a page means bumping the later ones.
            var groupNumber = 0;
            // Post-incremented at every shown property, so Code gets 0, IsDefault 1, Profile 2,
            // HideHolidays 3, Rows 4, and so on up to HeaderFStyle at 18.
            int order = 0;
            var generalGroup = new Page(() => ALRIMEX.Web.Main.SR.General, groupNumber, true);
            var rowsGroup = new Page(() => BRADEREX.Cash.BL.SR.Rows, ++groupNumber, false);
            var colorsGroup = new Page(() => SR.Colors, ++groupNumber, false);
            // An untitled group shared by the four general-page fields, so they render together
            // without a heading.
            var hStyleGroup = new PropertyGroup(null, false, string.Empty);

            Define(e => e.Entity.Code).
                SetGroup(hStyleGroup).
                SetPageToGroup(genGroup, generalGroup).
                SetPropertyOrder(order++);

            Define(e => e.Entity.IsDefault).
                SetGroup(hStyleGroup).
                SetPageToGroup(genGroup, generalGroup).
                SetPropertyOrder(order++);

            // The lookup lists UserProfile entries by their Code. The filter is a lambda, so the
            // repository is resolved from the container only when the lambda is invoked, not while
            // this method runs.
            Define(e => e.Entity.Profile).
                SetGroup(hStyleGroup).
                SetPageToGroup(genGroup, generalGroup).
                SetPropertyOrder(order++).
                SetLookupDisplayProperty<MiroLin.Tech.BL.Users.UserProfile>(e => e.Code).
                SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());

            Define(e => e.Entity.HideHolidays).
                SetGroup(hStyleGroup).
                SetPageToGroup(genGroup, generalGroup).
                SetPropertyOrder(order++);

            // These five properties are set as hidden inputs rather than skipped. They take no
            // order number, so the next shown property, Rows, still gets 4.
            Define(e => e.Entity.Type).SetHiddenInput(false, true);
            Define(e => e.Entity.ShowCodeDescr).SetHiddenInput(false, true);
            Define(e => e.Entity.HideTechRow).SetHiddenInput(false, true);
            Define(e => e.Entity.FrozenColumn).SetHiddenInput(false, true);
            Define(e => e.Entity.FrozenRow).SetHiddenInput(false, true);

            var rowsPropertyGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Rows);
            // Rows gets its own titled group on the rows page. Its tree comes from the helper
            // method passed as a delegate, and the literal "CashGridRows" is set as its custom
            // data type.
            Define(e => e.Entity.Rows).
                SetGroup(rowsPropertyGroup).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++).
                SetCashGridRows(CashGridStructureHelper.GetAFBalanceStructureTree).
                SetCustomDataType("CashGridRows");

            // Groupings is excluded entirely, and only AccountsGroupings is edited on this form.
            Define(e => e.Entity.Groupings).
                SetToSkip();

            // Accounts groupings grid
            var accountsGroupingsGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.AccountsGroupings);
            // HideAccRows and the AccountsGroupings grid share one group, so the toggle appears
            // next to the grid it relates to.
            Define(e => e.Entity.HideAccRows).
                SetGroup(accountsGroupingsGroup).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++);

            // Shown as a grid view, with its columns defined by the DefineChildItem calls that
            // follow.
            Define(e => e.Entity.AccountsGroupings).
                SetGroup(accountsGroupingsGroup).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++).
                SetCustomType(CustomType.GridView);

            // A separate untitled group with a responsive grid layout holds the child columns, so
            // they are laid out apart from the grid's parent group.
            var accountsGroupingsForProjections = new PropertyGroup(
                null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false, false);

            // Child columns draw from the same order counter: Order gets 7, Type 8 and Id 9.
            DefineChildItem(e => e.Entity.AccountsGroupings, r => r.Order).
                SetGroup(accountsGroupingsForProjections).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++);

            // The grouping type is picked from a drop-down built from CashGridGroupingType.
            DefineChildItem(e => e.Entity.AccountsGroupings, r => r.Type).
                SetGroup(accountsGroupingsForProjections).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++).
                SetDropDownListEntity(typeof(CashGridGroupingType));

            // Id is a hidden input but still consumes order number 9, unlike the parent-level
            // hidden inputs above.
            DefineChildItem(e => e.Entity.AccountsGroupings, r => r.Id).
                SetGroup(accountsGroupingsForProjections).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++).
                SetHiddenInput(false, true);

            // Owner on each grouping row is skipped, so it is neither rendered nor given an order
            // number.
            DefineChildItem(e => e.Entity.AccountsGroupings, r => r.Owner).
                SetToSkip();

            // Balances grid
            var balancesGridProjections = new PropertyGroup(() => SR.BalancesGridTitle);
            // BalanceRows repeats the AccountsGroupings pattern: a titled grid-view parent, with
            // columns in an untitled responsive group.
            Define(e => e.Entity.BalanceRows).
                SetGroup(balancesGridProjections).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++).
                SetCustomType(CustomType.GridView);

            var balanceRowsForProjections = new PropertyGroup(
                null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, false, false);

            DefineChildItem(e => e.Entity.BalanceRows, r => r.Order).
                SetGroup(balanceRowsForProjections).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++);

            // On balance rows the editable type is AFType, chosen from CashGridAFBalanceType,
            // while the plain Type column is skipped below. This is the reverse of the groupings
            // grid, where Type is shown.
            DefineChildItem(e => e.Entity.BalanceRows, r => r.AFType).
                SetGroup(balanceRowsForProjections).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++).
                SetDropDownListEntity(typeof(CashGridAFBalanceType));

            DefineChildItem(e => e.Entity.BalanceRows, r => r.Type).
                SetToSkip();

            // Hidden, yet it takes order number 13, after Order (11) and AFType (12).
            DefineChildItem(e => e.Entity.BalanceRows, r => r.Id).
                SetGroup(balanceRowsForProjections).
                SetPageToGroup(genGroup, rowsGroup).
                SetPropertyOrder(order++).
                SetHiddenInput(false, true);

            DefineChildItem(e => e.Entity.BalanceRows, r => r.Owner).
                SetToSkip();

            // Day grid
            var dayPropertyGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Day, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()));

            // The two day colors go on the colors page with the "Color" custom data type, at
            // positions 14 and 15.
            Define(e => e.Entity.ColorCurrentDay).
                SetGroup(dayPropertyGroup).
                SetPageToGroup(genGroup, colorsGroup).
                SetPropertyOrder(order++).
                SetCustomDataType("Color");

            Define(e => e.Entity.ColorHoliday).
                SetGroup(dayPropertyGroup).
                SetPageToGroup(genGroup, colorsGroup).
                SetPropertyOrder(order++).
                SetCustomDataType("Color");


            // Header styles grid
            var headersPropertyGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.Header, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 3));
            Define(e => e.Entity.HeaderForeColor).
                SetGroup(headersPropertyGroup).
                SetPageToGroup(genGroup, colorsGroup).
                SetPropertyOrder(order++).
                SetCustomDataType("Color");

            Define(e => e.Entity.HeaderBackColor).
                SetGroup(headersPropertyGroup).
                SetPageToGroup(genGroup, colorsGroup).
                SetPropertyOrder(order++).
                SetCustomDataType("Color");

            // The font style must be filled in and is edited as a flags enum, so several style
            // values can be combined in one setting.
            Define(e => e.Entity.HeaderFStyle).
                SetGroup(headersPropertyGroup).
                SetPageToGroup(genGroup, colorsGroup).
                SetPropertyOrder(order++).
                SetRequired().
                SetFlagsEnum();

            // From here on, all remaining style triplets (fore color, back color, font style) for
            // the row kinds are skipped, so they never appear on the form and take no order
            // number.
            Define(e => e.Entity.StOForeColor).
                SetToSkip();

            Define(e => e.Entity.StOBackColor).
                SetToSkip();

            Define(e => e.Entity.StOFStyle).
                SetToSkip();

            Define(e => e.Entity.StCForeColor).
                SetToSkip();

            Define(e => e.Entity.StCBackColor).
                SetToSkip();

            Define(e => e.Entity.StCFStyle).
                SetToSkip();

            Define(e => e.Entity.StAForeColor).
                SetToSkip();

            Define(e => e.Entity.StABackColor).
                SetToSkip();

            Define(e => e.Entity.StAFStyle).
                SetToSkip();

            Define(e => e.Entity.InitialForeColor).
                SetToSkip();

            Define(e => e.Entity.InitialBackColor).
                SetToSkip();

            Define(e => e.Entity.InitialFStyle).
                SetToSkip();

            Define(e => e.Entity.OperatingForeColor).
                SetToSkip();

            Define(e => e.Entity.OperatingBackColor).
                SetToSkip();

            Define(e => e.Entity.OperatingFStyle).
                SetToSkip();

            Define(e => e.Entity.FinalForeColor).
                SetToSkip();

            Define(e => e.Entity.FinalBackColor).
                SetToSkip();

            Define(e => e.Entity.FinalFStyle).
                SetToSkip();

            Define(e => e.Entity.GroupRowForeColor).
                SetToSkip();

            Define(e => e.Entity.GroupRowBackColor).
                SetToSkip();

            Define(e => e.Entity.GroupRowFStyle).
                SetToSkip();

            Define(e => e.Entity.DataRowForeColor).
                SetToSkip();

            Define(e => e.Entity.DataRowBackColor).
                SetToSkip();

            Define(e => e.Entity.DataRowFStyle).
                SetToSkip();

            Define(e => e.Entity.AuthLimitRowForeColor).
                SetToSkip();

            Define(e => e.Entity.AuthLimitRowBackColor).
                SetToSkip();

            Define(e => e.Entity.AuthLimitRowFStyle).
                SetToSkip();

            Define(e => e.Entity.FinalAvailabilityRowForeColor).
                SetToSkip();

            Define(e => e.Entity.FinalAvailabilityRowBackColor).
                SetToSkip();

            Define(e => e.Entity.FinalAvailabilityRowFStyle).
                SetToSkip();

            // The negative-value colors are skipped as well, even though the two day colors on the
            // same entity are editable.
            Define(e => e.Entity.ColorNegFinal).
                SetToSkip();

            Define(e => e.Entity.ColorNegFA).
                SetToSkip();

            // The aggregate style properties for each row kind are skipped alongside their
            // separate color and style parts.
            Define(e => e.Entity.StO).
                SetToSkip();

            Define(e => e.Entity.StC).
                SetToSkip();

            Define(e => e.Entity.StA).
                SetToSkip();

            Define(e => e.Entity.Header).
                SetToSkip();

            Define(e => e.Entity.Initial).
                SetToSkip();

            Define(e => e.Entity.Operating).
                SetToSkip();

            Define(e => e.Entity.Final).
                SetToSkip();

            Define(e => e.Entity.GroupRow).
                SetToSkip();

            Define(e => e.Entity.DataRow).
                SetToSkip();

            Define(e => e.Entity.AuthLimitRow).
                SetToSkip();

            Define(e => e.Entity.FinalAvailabilityRow).
                SetToSkip();

            // Owner, Default and WithExtenders are also left off the form. Any property not
            // defined here falls back to whatever the base configuration does with it.
            Define(e => e.Entity.Owner).
                SetToSkip();

            Define(e => e.Entity.Default).
                SetToSkip();

            Define(e => e.Entity.WithExtenders).
                SetToSkip();
        }
    }
}
