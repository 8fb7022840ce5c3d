namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    
    using MiroLin.BL;
    using MiroLin.BL.DB;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using ALRIMEX.Web.Main.Models.FilterGridModel;   

    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        public override void BindPivotCubeMeasureDynamic(PivotAjaxDataSourceSchemaCubeMeasureFactory<object> measures)
        {
            if (measures == null)
            {
                throw new ArgumentNullException(nameof(measures));
            }

            var colWithCalcParams = TaskConfigurationView.Columns
                .Where(c => c.GetColumnAggregatesList().Count > 0).ToList();
            foreach (var col in colWithCalcParams)
            {
                string axisCaption = GetChartAxisCaption(col.GetPropertyPathInfo());
                foreach (var c_A in col.GetColumnAggregatesList())
                {
                    string aggregateAlias = EntityExtenderHelperEx.GenerateColumnAlias(col.GetPropertyPathInfo(), c_A.Aggregate);

                    var mBulder = measures
                        .Add(axisCaption + " " + LocalizationHelper.GetEnumElementCaption(c_A.Aggregate))
                        .Field(aggregateAlias);                                                
                    if (c_A.Aggregate == AggregateFunction.Average && col.GetPropertyPathInfo().PropertyType == typeof(TimeSpan))
                    {
                        mBulder
                        .Aggregate(@"
function(value, state, context) {
    var date = kendo.parseDate(value, ['HH:mm:ss.fff', 'HH:mm:ss']);
    state.hours = (state.hours || 0) + date.getHours();
    state.minutes = (state.minutes || 0) + date.getMinutes();
    state.seconds = (state.seconds || 0) + date.getSeconds();
    state.milliseconds = (state.milliseconds || 0) + date.getMilliseconds();
    state.count = (state.count || 0) + 1;
}")
                        .Result(@"function(state) {
    return kendo.toString(new Date(2001, 1, 1, 0, 0, 0, Math.round((((state.hours * 60 + state.minutes) * 60 + state.seconds) * 1000 + state.milliseconds) / state.count)), 'HH:mm:ss.fff');
}");
                    }
                    else
                    {
                        if (TaskConfigurationView.Columns.Count > 1
                            && (c_A.Aggregate == AggregateFunction.Percentage
                                || c_A.Aggregate == AggregateFunction.RowPercentage
                                || c_A.Aggregate == AggregateFunction.ColumnPercentage))
                        {
                            switch (c_A.Aggregate)
                            {
                                case AggregateFunction.Percentage:
                                    mBulder
                                   .Aggregate("function(value, state, context){{ return braderex.moduleData['braderex.gridOptions'].instance.aggregates.aggrPrcnt(value, state, context);}}")
                                   .Result("function(state){return braderex.moduleData['braderex.gridOptions'].instance.aggregates.resAllPrcnt(state);}");
                                    break;
                                case AggregateFunction.ColumnPercentage:
                                    mBulder
                                   .Aggregate("function(value, state, context){{ return braderex.moduleData['braderex.gridOptions'].instance.aggregates.aggrPrcnt(value, state, context);}}")
                                   .Result("function(state){return braderex.moduleData['braderex.gridOptions'].instance.aggregates.resPrcntByColumn(state);}");
                                    break;
                                case AggregateFunction.RowPercentage:
                                   mBulder
                                   .Aggregate("function(value, state, context){{ return braderex.moduleData['braderex.gridOptions'].instance.aggregates.aggrPrcnt(value, state, context);}}")
                                   .Result("function(state){return braderex.moduleData['braderex.gridOptions'].instance.aggregates.resPrcntByRow(state);}");
                                    break;
                            }
                            continue;
                        }

                        AggregateFunction aggregatePercent = AggregateFunction.None;
                        switch (c_A.Aggregate)
                        {
                            case AggregateFunction.Sum:
                            case AggregateFunction.CountDistinct:
                            case AggregateFunction.Average:
                                aggregatePercent = AggregateFunction.Average;
                                break;
                            case AggregateFunction.Count:
                            case AggregateFunction.Min:
                            case AggregateFunction.Max:
                                aggregatePercent = c_A.Aggregate;
                                break;
                        }
                        BindPivotCubeMeasureAggregate(
                            mBulder, col.GetPropertyPathInfo(), aggregatePercent);
                    }
                }
            }
        }

        public virtual void BindPivotCubeMeasureAggregate(
            PivotAjaxDataSourceSchemaCubeMeasureBuilder<object> mBuilder, PropertyPathInfo propertyPath, AggregateFunction aggrFunc)
        {
            if (mBuilder == null) { throw new ArgumentNullException(nameof(mBuilder)); }
            mBuilder
                .AggregateName(aggrFunc.ToStringEnum().ToLowerInvariant());
        }
        public override void BindPivotColumnDynamic(PivotDataSourceColumnFactory columns)
        {
            if (columns == null)
            {
                throw new ArgumentNullException(nameof(columns));
            }
                        
            var columnsWithColRows = TaskConfigurationView.Columns
                .Where(x => (x.Modifier & ViewColumnModifier.IsRow) == ViewColumnModifier.None 
                    && x.GetColumnAggregatesList().Count == 0)
                .OrderBy(x => x.Order).ToList();

            bool expandeDefined = TaskConfigurationView.Plot?.CategoryAxis_Info is not null
                && columnsWithColRows.Any(x => x.GetPropertyPathInfo().PropertyPath_AsFieldName == TaskConfigurationView.Plot.CategoryAxis_Info.PropertyPath_AsFieldName);
            foreach (var column in columnsWithColRows)
            {
                var labelText = column.GetColumnName();
                if (TaskConfigurationView.Plot?.CategoryAxis_Info is not null 
                    && column.GetPropertyPathInfo().PropertyPath_AsFieldName == TaskConfigurationView.Plot.CategoryAxis_Info.PropertyPath_AsFieldName)
                {
                    expandeDefined = true;
                }
   
                columns.Add(labelText).Expand(expandeDefined);
                //setting to false so we don't expand all columns after 1st expanded column
                expandeDefined = false;
            }
        }

        public override void BindPivotRowDynamic(PivotDataSourceRowFactory rows)
        {
            if (rows == null)
            {
                throw new ArgumentNullException(nameof(rows));
            }

            var columnsWithColRows = TaskConfigurationView.Columns
                .Where(x => (x.Modifier & ViewColumnModifier.IsRow) == ViewColumnModifier.IsRow
                    && x.GetColumnAggregatesList().Count == 0)
                .OrderBy(x => x.Order).ToList();
            bool expandeDefined = TaskConfigurationView.Plot?.CategoryAxis_Info is not null
                && columnsWithColRows.Any(x => x.GetPropertyPathInfo().PropertyPath_AsFieldName == TaskConfigurationView.Plot.CategoryAxis_Info.PropertyPath_AsFieldName);
            foreach (var column in columnsWithColRows)
            {
                var labelText = column.GetColumnName();
                if (TaskConfigurationView.Plot?.CategoryAxis_Info is not null
                    && column.GetPropertyPathInfo().PropertyPath_AsFieldName ==TaskConfigurationView.Plot.CategoryAxis_Info.PropertyPath_AsFieldName)
                {
                    expandeDefined = true;
                }
                rows.Add(labelText).Expand(expandeDefined);
                //setting to false so we don't expand all columns after 1st expanded column
                expandeDefined = false;
            }
        }

        public override void BindPivotMeasureDynamic(PivotDataSourceMeasureBuilder measures)
        {
            if (measures == null)
            {
                throw new ArgumentNullException(nameof(measures));
            }

            var colWithCalcParams = TaskConfigurationView.Columns
                .Where(c => c.GetColumnAggregatesList().Count > 0).ToList();
            List<string> nameOfEachMeasure = new List<string>();
            foreach (var col in colWithCalcParams)
            {
                string axisCaption = GetChartAxisCaption(col.GetPropertyPathInfo());
                foreach (var column in col.GetColumnAggregatesList())
                {
                    nameOfEachMeasure.Add(axisCaption + " " + LocalizationHelper.GetEnumElementCaption(column.Aggregate));
                }
            }

            if (nameOfEachMeasure.Count > 0)
            {
                measures.Values(nameOfEachMeasure.ToArray());
            }
        }

        public override string GetPivotCellTemplate()
        {
            var result = new List<string>();
            string cultureName = Helper.Value.CultureName();
            var getNumOfDigits = Helper.Value.NumberDecimalDigits();
            string format = "&nbsp;";
            var colWithCalcParams = TaskConfigurationView.Columns
                .Where(c => c.GetColumnAggregatesList().Count > 0).ToList();
            foreach (var col in colWithCalcParams)
            {
                PropertyPathInfo propPath = col.GetPropertyPathInfo();
                string axisCaption = GetChartAxisCaption(propPath);
                format = "&nbsp;";
                if (col.GetPropertyPathInfo().PropertyType == typeof(decimal)
                    || col.GetPropertyPathInfo().PropertyType == typeof(decimal?))
                {
                    format = "#=kendo.toString(0, 'n" + getNumOfDigits.ToStringInvariant() + "', '" + cultureName + "')#";
                }
                foreach (var c_A in col.GetColumnAggregatesList())
                {
                    string valueFor = axisCaption + " " + LocalizationHelper.GetEnumElementCaption(c_A.Aggregate);
                    switch (c_A.Aggregate)
                    {
                        case AggregateFunction.Percentage:
                        case AggregateFunction.ColumnPercentage:
                        case AggregateFunction.RowPercentage:
                            break;
                        default:
                            if (propPath.PropertyType == typeof(DateTime)
                            || propPath.PropertyType == typeof(DateTime?)
                            || propPath.PropertyType == typeof(decimal)
                            || propPath.PropertyType == typeof(decimal?))
                            {
                                result.Add(@"
if (!measure || measure.name === """ + valueFor + @""") {
   var levelName = '', measureName = '';
   if (columnTuple != null) {
       for (var i=0; i < columnTuple.members.length; i++) {
           if (+columnTuple.members[i].levelNum) {
               var index = columnTuple.members[i].levelName.indexOf('&');
               levelName = columnTuple.members[i].levelName.substr(index+1);
               break;
           }
       }
   }
   if (dataItem.value === """") {
      #" + GetPivotValueTemplate(
                    "dataItem.value", propPath, col, addAggregationData: true, format
                    ) + @"#
   } else {
      #" + GetPivotValueTemplate(
                        "dataItem.value",
                        propPath.PropertyType == typeof(DateTime) || propPath.PropertyType == typeof(DateTime?) ? null : propPath,
                        col, addAggregationData: true) + @"#
   }
}
");
                            }
                            break;
                    }
                }
            }

            result.Add(@"if (dataItem.value === """") { # &nbsp; # }");
            result.Add("{ # #: dataItem.value # # }");
            return "# " + string.Join(" else ", result) + " #";
        }

        public override string GetPivotColumnTemplate(bool isRow)
        {
            var result = new List<string>();
            if (!isRow)
            {
                result.Add("if (member.name && member.hierarchy === \"MEASURES\") { # <span title=\"#: member.name #\">#: member.name #</span> # }");
            }
            var parametersToParse = TaskConfigurationView.Columns
                .Where(x => (x.Modifier & (isRow ? ViewColumnModifier.IsRow : ViewColumnModifier.None)) ==
                            (isRow ? ViewColumnModifier.IsRow : ViewColumnModifier.None)
                            && x.GetColumnAggregatesList().Count == 0)
                .OrderBy(x => x.Order);
            foreach (var c in parametersToParse)
            {
                string cssClass = "pivot-group-value-" + (isRow ? "row" : "column");
                string spanElement;
                Type currType = c.GetPropertyPathInfo().PropertyType;
                if (currType == typeof(DateTime) || currType == typeof(DateTime?) ||
                    currType == typeof(decimal) || currType == typeof(decimal) || currType == typeof(decimal?) ||
                    MappingConventionChecks.IsIdIntegral(c.GetPropertyPathInfo().PropertyType))
                {
                    spanElement = GetPivotValueTemplate(
                        "member.caption", c.GetPropertyPathInfo(), c,
                        addAggregationData: false,
                        template: null, cssClass);
                }
                else
                {
                    spanElement = "<span class=\"" + cssClass + "\"" + " title=\"#: member.caption #\"> #: member.caption # </span>";
                }
                result.Add("if (member.parentName && member.parentName === \"" + c.GetColumnName() +
                    @""" && member.caption !== """") { # " + spanElement + " # }");
            }
            result.Add("{ # <span class=\"pivot-group-header" + (isRow ? "row" : "column") + "\" title=\"#: member.caption #\">" + (isRow ? "#= utils.getAbbreviation(member.caption) #" : "(#= utils.getAbbreviation(member.caption) #) #: member.caption #") + "</span> # }");
            return "# " + string.Join(" else ", result) + " #";
        }

        private string GetPivotValueTemplate(string content, PropertyPathInfo propertyPathInfo,
            EntityViewColumnParameter column, bool addAggregationData = false, string template = null, string cssClass = "")
        {
            template = template ?? GetValueClientTemplateStr(
                content, propertyPathInfo, column.Modifier, column.GetColumnType());
            if (propertyPathInfo is not null && TryGetCustomDisplaySettings(propertyPathInfo, out
                    EntityViewColumnCustomDisplaySettings settings) 
                && !string.IsNullOrEmpty(settings.CellClass))
            {
                cssClass = settings.CellClass;
            }
            string aggregationData = string.Empty;
            if (addAggregationData)
            {
                cssClass += " alternative-cell";
                aggregationData= "data-level-name='${levelName}'";
            }
            return string.Format(Cult.Inv(), "<span class='{1}' {2} title='{0}'>{0}</span>",
                template, cssClass, aggregationData);
        }

        public override string GetPivotDimensionsJson()
        {
            StringBuilder sb = PooledStringBuilder.Get(512);
            sb.Append('{');
            var columnsWithColRows = TaskConfigurationView.Columns.Where(c => c.GetColumnAggregatesList().Count == 0).OrderBy(x => x.Order);
            foreach (var colParam in columnsWithColRows)
            {
                MiroLin.BL.Localization.LocalizationHelper.GetColumnCaption(
                    EntityType, colParam.GetPropertyPathInfo(), out string labelText, colParam.Aggregate, colParam.Caption);
                string fieldAlias = colParam.GetColumnName();
                sb.Append('\"').Append(System.Web.HttpUtility.JavaScriptStringEncode(fieldAlias)).Append("\": \"").Append(System.Web.HttpUtility.JavaScriptStringEncode(labelText)).Append("\",");
            }
            sb = sb.TrimEnd(',');
            sb.Append('}');
            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        public override bool IsPivotGridVisible()
        {
            if (TaskConfigurationView.GridType == GridControlType.PivotGrid)
            {
                return TaskConfigurationView.Columns.Any(c => c.GetColumnAggregatesList().Count > 0);
            } else return false;
        }

        public override bool IsGridVisible()
        {
            if (TaskConfigurationView.Plot != null && TaskConfigurationView.Plot.ChartDisplayType == ChartDisplayType.Show)
            {
                    return false;
            }
            if (IsPivotGridVisible()) { return false; }
            return true;
        }

        public override bool IsPivotDataHiddenForChart()
        {
            return TaskConfigurationView.Plot?.ChartDisplayType == ChartDisplayType.Show;

        }

        public override bool UsePivotGridDataForChart()
        {
            if (TaskConfigurationView.GridType == GridControlType.PivotGrid
                && TaskConfigurationView.Columns.Any(c => c.GetColumnAggregatesList().Count > 0)
                && _groupingLevel == 0)
            {
                if (TaskConfigurationView.Plot != null && TaskConfigurationView.Plot.ChartDisplayType != ChartDisplayType.Hide)
                {
                    return true;
                }
            }
            return false;
        }
    } 
}
