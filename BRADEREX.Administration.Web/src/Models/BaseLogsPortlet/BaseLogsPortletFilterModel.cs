/*
 * Converts the base-logs portlet filter between the form's string fields and the
 * BaseLogsPortletFilter entity. FillFilterEntity parses the two enum strings and copies the dates
 * into an entity, and SetRegularValues does the reverse. GetFilterItemsForFill describes four
 * filter inputs that follow those of the base model. FillFilterEntity parses the enum strings that
 * SetRegularValues writes, so both sides must use the same format.
 */
using FastEnumUtility;
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Models.BaseLogsPortlet
{
    public class BaseLogsPortletFilterModel : SimpleGridFilterModel<BaseLogsPortletFilter>
    {

        public string LogType { get; set; }

        public string LogStatus { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }

        public BaseLogsPortletFilterModel()
        {

        }

        public BaseLogsPortletFilterModel(BaseLogsPortletFilter filter)
        {
            // A null filter is rejected before any initialization from the entity begins.
            if (filter == null)
                throw new ArgumentNullException("filter");

            InitByFilterEntity(filter);
        }

        protected override BaseLogsPortletFilter FillFilterEntity(BaseLogsPortletFilter dest = default(BaseLogsPortletFilter))
        {

            // The method fills the given entity when one is passed and a new one otherwise. Values
            // already on dest survive wherever this method skips a field.
            var entity = dest ?? new BaseLogsPortletFilter();
            // Both enums are parsed every time, so LogStatus and LogType must hold text that
            // FastEnum.Parse accepts.
            entity.LogStatus = FastEnum.Parse<MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.LogStatus>(LogStatus);
            entity.LogType = FastEnum.Parse<MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.LogType>(LogType);
            // Blank dates are skipped rather than cleared. For example, if FromDate is "" and
            // dest.FromDate is already set, the old value is kept.
            if (!string.IsNullOrWhiteSpace(FromDate))
            {
                entity.FromDate = FromDate;
            }
            if (!string.IsNullOrWhiteSpace(ToDate))
            {
                entity.ToDate = ToDate;
            }
            return entity;
        }
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (var baseItem in base.GetFilterItemsForFill())
            {
                yield return baseItem;
            }
            // The Name values match this model's property names. RowGroupNumber puts the two enum
            // selectors on row 1 and the two dates on row 2.
            yield return new ParamViewItem()
            {
                Name = "LogType",
                PrmType = typeof(LogType).AssemblyQualifiedName,
                Text = SR.LogType,
                Modifier = "ENUM_FLAT",
                RowGroupNumber = 1
            };
            yield return new ParamViewItem()
            {
                Name = "LogStatus",
                PrmType = typeof(LogStatus).AssemblyQualifiedName,
                Text = SR.LogStatus,
                Modifier = "ENUM_FLAT",
                RowGroupNumber = 1,
                CssClass = "col-lg-6 col-md-12"
            };
            // The dates are declared as DateTime inputs, although the model stores them as strings
            // and copies them without parsing.
            yield return new ParamViewItem()
            {
                Name = "FromDate",
                PrmType = typeof(DateTime).FullName,
                Text = SR.FromDate,
                RowGroupNumber = 2
            };
            yield return new ParamViewItem()
            {
                Name = "ToDate",
                PrmType = typeof(DateTime).FullName,
                Text = SR.ToDate,
                RowGroupNumber = 2
            };
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            // Casting through object compiles for any T, but it throws InvalidCastException unless
            // filter really is a BaseLogsPortletFilter.
            var entityFilter = (BaseLogsPortletFilter)(object)filter;
            LogType = entityFilter.LogType.ToStringEnumVal();
            LogStatus = entityFilter.LogStatus.ToStringEnumVal();
            FromDate = entityFilter.FromDate;
            ToDate = entityFilter.ToDate;
        }


    }

}
