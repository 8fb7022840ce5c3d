/*
 * Binds a heavy-job portlet filter entity to an editable view model and describes how its filter
 * form is laid out. The view model inherits the entity's properties and copies them in both
 * directions through the shared mapper. The mapping profile then fills the related task from the
 * stored task name. The configurator registers the form fields in display order and assigns each
 * field one of four responsive column settings.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using static ALRIMEX.Web.Main.Models.FilterGridModel.EntityProjectionSettingVmConfigurator<BRADEREX.Administration.Web.Models.HeavyJobPortlet.HeavyJobPortletFilterVM>;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MiroLin.Tech.BL.Dashboards;

namespace BRADEREX.Administration.Web.Models.HeavyJobPortlet
{
    /// <summary>
    /// The view model reuses the entity's properties by inheritance, so the mapper copies values
    /// between two objects of the same shape.
    /// </summary>
    public class HeavyJobPortletFilterVM : HeavyJobPortletFilter, IViewModel<HeavyJobPortletFilter>
    {
        public bool Default { get; set; }

        /// <summary>
        /// MapToModel writes into this entity. Initialize does not set it, so it must hold a
        /// HeavyJobPortletFilter before saving; otherwise the as-cast gives null.
        /// </summary>
        public IEntity Owner { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public bool WithExtenders { get; set; }

        public void Initialize(IEntity entity)
        {
            // An entity that is not a HeavyJobPortletFilter reaches the mapper as null because of
            // the as-cast.
            ViewModelHelper.Mapper.Map(entity as HeavyJobPortletFilter, this);
        }

        public void MapToModel()
        {
            // Copies the edited values back onto Owner, the reverse of Initialize.
            ViewModelHelper.Mapper.Map(this, Owner as HeavyJobPortletFilter);
        }
    }

    /// <summary>
    /// Adds an after-map step to the entity-to-view-model mapping, so that Task is filled after the
    /// plain properties are copied.
    /// </summary>
    public class HeavyJobPortletFilterVMProfile : BaseViewModelProfile<HeavyJobPortletFilter, HeavyJobPortletFilterVM>
    {
        public HeavyJobPortletFilterVMProfile()
        {
            MapEntitytoVM
                .AfterMap((entity, vm) =>
                {
                    // Task is found by matching a task name's Code to the entity's TaskName. The
                    // repository's GetAll results are scanned with FirstOrDefault, so Task stays
                    // null when no code matches.
                    vm.Task = IocContainer.Get<IRepository<HeavyJobTaskName, long>>().GetAll().FirstOrDefault(tn => tn.Code == entity.TaskName);
                });
        }
    }

    public class HeavyJobPortletFilterVmConfigurator : EntityProjectionSettingVmConfigurator<HeavyJobPortletFilterVM>
    {
        /// <summary>
        /// Registers each form field with a display order, a group and an index into the column
        /// settings array below.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The array holds four responsive layouts, picked by index. Index 0 is a quarter-width
            // column on large screens, index 2 is half width, and index 3 adds an empty spacer
            // that takes six columns on medium and small screens and none on large and extra-small
            // ones.
            var propertyGroupSettings = new[]
            {
                new ResponsiveColumnSettings
                (
                    new ColumnBootstrap
                    (
                        lg: BootstrapColumnWidth.Col3,
                        md: BootstrapColumnWidth.Col6,
                        sm: BootstrapColumnWidth.Col12,
                        xs: BootstrapColumnWidth.Col12
                    )
                ),
                new ResponsiveColumnSettings (
                    new ColumnBootstrap
                    (
                        lg: BootstrapColumnWidth.Col3,
                        md: BootstrapColumnWidth.Col6,
                        sm: BootstrapColumnWidth.Col12,
                        xs: BootstrapColumnWidth.Col12
                    )),
                new ResponsiveColumnSettings (
                    new ColumnBootstrap
                    (
                        lg: BootstrapColumnWidth.Col6,
                        md: BootstrapColumnWidth.Col6,
                        sm: BootstrapColumnWidth.Col12,
                        xs: BootstrapColumnWidth.Col12
                    )),
                new ResponsiveColumnSettings (
                    new ColumnBootstrap
                    (
                        lg: BootstrapColumnWidth.Col3,
                        md: BootstrapColumnWidth.Col6,
                        sm: BootstrapColumnWidth.Col12,
                        xs: BootstrapColumnWidth.Col12
                    ),
                    new EmptyColumnBootstrap
                    (
                        md: BootstrapColumnWidth.Col6,
                        sm: BootstrapColumnWidth.Col6,
                        lg: BootstrapColumnWidth.Col0,
                        xs: BootstrapColumnWidth.Col0
                )) };

            var groupProperties = ConfigureProperties(SR.Code,
                propertyGroupSettings
            );

            // Task takes order 3. Each later field pre-increments the counter, so JobState gets 4,
            // ScheduleStatus 7, ToDate 9 and LayoutId 11; inserting a field shifts every field
            // after it.
            var currentOrderValue = 3;

            // Task is shown as a lookup of task names that displays each name's Value. It stores
            // the selected name's Code through a one-way relation keyed by a field name built from
            // "Entity_" plus the TaskName expression string.
            LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<HeavyJobTaskName>(OneWayRelationAttributeDescriptor.SetLookupOneWayRelation(
                LookupSetCustomValueAttributeDescriptor.SetLookupCustomValue<HeavyJobPortletFilter, HeavyJobTaskName>(GroupPropertyDescriptor.SetGroup(ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                    PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Task), currentOrderValue), 0), groupProperties), e => e.Task),
                PropertyPathInfo.Create<HeavyJobTaskName, string>(e => e.Code), "Entity_" + LambdaToString(e => e.TaskName), "taskName"), e => e.Value);
            // TaskName stays in the form as a hidden input, because the lookup above edits its
            // value.
            HiddenInputPropertyDescriptor.SetHiddenInput(Define(e => e.TaskName), false, true);

            ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.JobState), groupProperties), (++currentOrderValue)), 0);

            ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.JobRunState), groupProperties), (++currentOrderValue)), 0);

            ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.IsOnlyMine), groupProperties), (++currentOrderValue)), 0);

            ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.ScheduleStatus), groupProperties), (++currentOrderValue)), 0);

            // FromDate and ToDate are edited as sliding dates rather than fixed dates.
            CustomTypePropertyDescriptor.SetCustomType(ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.FromDate), groupProperties), (++currentOrderValue)), 0), CustomType.SlidingDate, false, false);

            // ToDate uses column setting index 2, the half-width layout, unlike its neighbours at
            // index 0.
            CustomTypePropertyDescriptor.SetCustomType(ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.ToDate), groupProperties), (++currentOrderValue)), 2), CustomType.SlidingDate, false, false);

            ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.DefaultView), groupProperties), (++currentOrderValue)), 0);

            // LayoutId uses setting index 3 with the trailing spacer. It is marked as text data
            // and given string as its fake type.
            FakeTypePropertyDescriptor.SetFakeType(DataTypePropertyDescriptor.SetDataType(
                ResponsiveColumnOrderPropertyDescriptor.SetResponsiveColumnSettingOrder(
                PropertyOrderPropertyDescriptor.SetPropertyOrder(GroupPropertyDescriptor.SetGroup(Define(e => e.LayoutId), groupProperties), (++currentOrderValue)), 3)
                , DataType.Text), typeof(string));
        }
    }
}
