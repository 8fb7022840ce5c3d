/*
 * Configures how the calendar editing card is laid out and bound, and maps between the stored
 * calendar and its view model. Two extension methods link a date input to a companion field and
 * turn a property into a calendar grid fed by the special-day columns. CalendarVmConfigurator's
 * InitializeCustomDisplay defines the fields in three groups with one running order counter, so
 * the sequence of Define calls fixes the display order. CalendarProfile sets up both mapping
 * directions and rebuilds the special-day rows on save from the posted rows, matched by Id.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.DateAndTime;
using System;
using MiroLin.BL.SlidingDate;
using MiroLin.Web.Automapper;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.ViewModels;

namespace BRADEREX.GeneralSetup.Web.Models.Calendar
{
    /// <summary>
    /// Static extension helpers that the configurator below calls as
    /// this.ConfigureDateInputRelation and this.ConfigureCalendarGripView.
    /// </summary>
    public static class DateInputRelation
    {
        /// <summary>
        /// Links the dateInput field to mainProp through a custom relation rendered with the
        /// kendoDateInput template and the DateInput data type. In this file, mainProp is a
        /// special-day row's calculated date-day dropdown and dateInput is the same row's Date
        /// field.
        /// </summary>
        public static void ConfigureDateInputRelation<TEntity, TId>(this ViewModelConfigurator<TEntity, TId> b, PropertyMetadataDescriptor mainProp, PropertyMetadataDescriptor dateInput) where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        {
            const string templateName = "kendoDateInput";
            const string dataType = "DateInput";
            dateInput.SetCustomRelation(mainProp, templateName, dataType);
        }

        public static void ConfigureCalendarGripView<TEntity, TId>(this ViewModelConfigurator<TEntity, TId> b, PropertyMetadataDescriptor prop, params string[] dataSrcIds) where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        {
            // Hides the label and passes every source id in one comma-separated attribute value.
            // For ids a, b and c the value is "a,b,c"; with no ids it is an empty string.
            prop.SetDataType("CalendarGridView").SetLabelSupress(true).SetAdditionalHtmlAttributes(string.Join(",", dataSrcIds));
        }
    }

    public class CalendarVmConfigurator : ViewModelConfigurator<CalendarVM, int>
    {
        public override string GetCaptionId(object entity)
        {
            // The card's caption identifies the calendar by its Code.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // A single counter shared by every field, top-level and child, so each later Define
            // must use ++order to land after the previous one. Code gets 0, Description 1,
            // CurrentYear 2, and so on down the list.
            int order = 0;

            // The General group holds Code and Description; its layout builder receives the number
            // 2 instead of explicit column settings.
            var calendar = new PropertyGroup(() => SR.General,
                layoutBuilder: new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2));

            Define(x => x.Entity.Code)
             .SetPropertyOrder(order)
             .SetGroup(calendar);

            Define(x => x.Entity.Description)
             .SetPropertyOrder(++order)
             .SetGroup(calendar);

            int orderInGroup = 0;

            // Indexed by SetResponsiveColumnSettingOrder: setting 0 (Col8 at the first breakpoint,
            // full width at the others) goes to the year input, and setting 1 (full width
            // everywhere) goes to the calendar grid.
            ResponsiveColumnSettings[] responsiveColumnSettingses =
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col8, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))
            };

            var calendarsViewGroup = new PropertyGroup(() => SR.CalendarsView,
                layoutBuilder: new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, responsiveColumnSettingses));

            Define(x => x.Entity.CurrentYear)
             .SetPropertyOrder(++order)
             .SetGroup(calendarsViewGroup)
             .SetResponsiveColumnSettingOrder(orderInGroup)
             .SetDisplayName(MiroLin.BL.SR.Year)
             .AddCssClasses("calendar-year-input")
             .SetAdditionalHtmlAttributes(new { dtgrv_skip = "false" })
             .SetDataType("YearInput");
            // The grid gets the element ids of three special-day columns: the date day, the date
            // and the day type. Each id is "Entity_" plus the child path string with every '.'
            // replaced by '_', turning a dotted member path into an id-style name.
            this.ConfigureCalendarGripView(Define(x => x.Entity.KendoCalendarGridInput)
             .SetPropertyOrder(++order)
             .SetGroup(calendarsViewGroup)
             .SetResponsiveColumnSettingOrder(++orderInGroup), "Entity_" + LambdaWithChildToString<SpecialDay, CalendarDateDay>(x => x.Entity.SpecialDays, e => e.CalculatedDateDay).Replace('.', '_')
             , "Entity_" + LambdaWithChildToString<SpecialDay, DateTime?>(x => x.Entity.SpecialDays, e => e.Date).Replace('.', '_')
             , "Entity_" + LambdaWithChildToString<SpecialDay, CalendarDayType>(x => x.Entity.SpecialDays, e => e.DayType).Replace('.', '_'));

            // The one column setting shared by each special-day row field: Col3 at the first
            // breakpoint, Col6 at the second and full width at the last two.
            ResponsiveColumnSettings[] specialDayColumnSettings =
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))
            };

            var rulesGroup = new PropertyGroup(() => SR.CalendarRules,
              layoutBuilder: new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null));

            // The child rows start their own column ordering, and every field in a row shares
            // setting 0, the single column width defined for specialDayGroup.
            orderInGroup = 0;

            // Shown as a grid view in the rules group; the fields of its rows are defined below
            // through DefineChildItem.
            this.Define(x => x.Entity.SpecialDays)
             .SetCustomType(CustomType.GridView)
             .SetPropertyOrder(++order)
             .SetGroup(rulesGroup);

            var specialDayGroup = new PropertyGroup(null, layoutBuilder: new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null,
                specialDayColumnSettings));

            this.DefineChildItem(x => x.Entity.SpecialDays, r => r.Description).SetPropertyOrder(++order)
                    .SetAdditionalHtmlAttributes(new { @class = "form-control" }).SetGroup(specialDayGroup).SetResponsiveColumnSettingOrder(orderInGroup);

            // Kept in a variable because the Date field defined next is linked to it.
            PropertyMetadataDescriptor dateDay = this.DefineChildItem(x => x.Entity.SpecialDays, r => r.CalculatedDateDay).SetPropertyOrder(++order)
             .SetGroup(specialDayGroup)
             .SetResponsiveColumnSettingOrder(orderInGroup)
             .SetDropDownListEntity(typeof(CalculatedDateDay))
             .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.DateDay);

            // Besides the link, Date gets a tooltip help text placed on top and built from the
            // given HTML template.
            this.ConfigureDateInputRelation(dateDay, this.DefineChildItem(x => x.Entity.SpecialDays, r => r.Date).SetPropertyOrder(++order)
             .SetHelpText(SR.DateInputExplanation, true, "<div class=\"tooltip bigger\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>", "top")
             .SetGroup(specialDayGroup)
             .SetResponsiveColumnSettingOrder(orderInGroup)
             .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Date));

            this.DefineChildItem(x => x.Entity.SpecialDays, r => r.DayType).SetPropertyOrder(++order)
             .SetGroup(specialDayGroup)
             .SetResponsiveColumnSettingOrder(orderInGroup)
             .SetDropDownListEntity(typeof(CalendarDayType))
             .SetDisplayName(MiroLin.BL.SR.DayType)
                ;

            // Each row keeps its Id as a hidden input, so that on save the posted rows can be
            // matched to the stored rows by Id.
            this.DefineChildItem(x => x.Entity.SpecialDays, r => r.Id).SetPropertyOrder(++order)
             .SetGroup(specialDayGroup)
                .SetHiddenInput(false, true)
                ;

            // Members marked to skip are left out of the card.
            this.DefineChildItem(x => x.Entity.SpecialDays, r => r.Owner).SetToSkip();
            this.Define(x => x.Entity.Owner).SetToSkip();
            this.Define(x => x.Entity.Default).SetToSkip();
            this.Define(x => x.Entity.WithExtenders).SetToSkip();
            this.Define(x => x.Entity.UseVMValidationOnModelBind).SetToSkip();
        }

    }

    /// <summary>
    /// Maps the stored calendar to CalendarVM and back.
    /// </summary>
    public class CalendarProfile : BaseViewModelProfile<MiroLin.Tech.BL.DateAndTime.Calendar, int, CalendarVM>
    {
        public CalendarProfile()
        {
            // Owner and the grid input are not filled from the entity.
            MapEntitytoVM.ForMember(e => e.Owner, opt => opt.Ignore());
            MapEntitytoVM.ForMember(e => e.KendoCalendarGridInput, opt => opt.Ignore());

            // CurrentYear is taken from the current UTC time each time the mapping runs, not from
            // stored data, so its value depends on when the card is mapped.
            MapEntitytoVM.ForMember(e => e.CurrentYear, opt => opt.MapFrom(_ => DateTimeHelper.UtcNow));
            // SpecialDays are left out of the member mapping and handled in AfterMap, which runs
            // once the other members have been copied.
            MapVMtoEntity.ForMember(e => e.SpecialDays, opt => opt.Ignore())
             .AfterMap((src, dest) =>
             {
                 // The entity's list is made to match the posted rows exactly, so rows
                 // removed on the screen are dropped rather than kept alongside the new ones. A
                 // null list from the form therefore empties the calendar's special days instead
                 // of leaving them untouched.
                 if (src.SpecialDays == null) { dest.SpecialDays.Clear(); return; }
                 // Each row onto the stored row of its Id: the card's rows are the stored calendar's, which the binder evicted.
                 MapperExtensions.MapCmpPseudoOwned<SpecialDay, long, MiroLin.Tech.BL.DateAndTime.Calendar>(IocContainer.Get<IMapperHelper>().GlobalMapper, src.SpecialDays, dest.SpecialDays);
             });
            // A matched row keeps its own owner.
            CreateMap<SpecialDay, SpecialDay>().ForMember(e => e.Owner, opt => opt.Ignore());
        }
    }
}
