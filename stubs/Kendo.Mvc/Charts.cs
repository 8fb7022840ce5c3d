// Stand-in for Kendo.Mvc: chart, pivot and tree-list settings a grid model sets, recorded under the
// option names of the Kendo UI client widgets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kendo.Mvc.UI
{
    public enum ChartLineStyle { Normal, Step, Smooth }
    public enum ChartLegendPosition { Top, Bottom, Left, Right, Custom }
}

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>The series of a chart; each series records its kind and fields.</summary>
    public class ChartSeriesFactory<T> where T : class
    {
        public IList<ChartSeriesBuilder<T>> Series { get; } = new List<ChartSeriesBuilder<T>>();

        private ChartSeriesBuilder<T> Add(string type, params (string Option, string Field)[] fields)
        {
            var series = new ChartSeriesBuilder<T>(type);
            foreach (var (option, field) in fields.Where(f => f.Field != null))
                series.Options[option] = field;
            Series.Add(series);
            return series;
        }

        public ChartSeriesBuilder<T> Line(string valueField, string categoryField = null) => Add("line", ("field", valueField), ("categoryField", categoryField));
        public ChartSeriesBuilder<T> Area(string valueField, string categoryField = null) => Add("area", ("field", valueField), ("categoryField", categoryField));
        public ChartSeriesBuilder<T> Column(string valueField, string colorField = null, string category = null) => Add("column", ("field", valueField), ("colorField", colorField), ("categoryField", category));
        public ChartSeriesBuilder<T> Bar(string valueField, string colorField = null, string category = null) => Add("bar", ("field", valueField), ("colorField", colorField), ("categoryField", category));
        public ChartSeriesBuilder<T> Scatter(string xField, string yField) => Add("scatter", ("xField", xField), ("yField", yField));
        public ChartSeriesBuilder<T> ScatterLine(string xField, string yField) => Add("scatterLine", ("xField", xField), ("yField", yField));
        public ChartSeriesBuilder<T> PolarLine(string xField, string yField) => Add("polarLine", ("xField", xField), ("yField", yField));
        public ChartSeriesBuilder<T> PolarArea(string xField, string yField) => Add("polarArea", ("xField", xField), ("yField", yField));
        public ChartSeriesBuilder<T> PolarScatter(string xField, string yField) => Add("polarScatter", ("xField", xField), ("yField", yField));
        public ChartSeriesBuilder<T> RadarLine(string valueField) => Add("radarLine", ("field", valueField));
        public ChartSeriesBuilder<T> RadarArea(string valueField) => Add("radarArea", ("field", valueField));
        public ChartSeriesBuilder<T> RadarColumn(string valueField) => Add("radarColumn", ("field", valueField));
        public ChartSeriesBuilder<T> Waterfall(string valueField) => Add("waterfall", ("field", valueField));
        public ChartSeriesBuilder<T> HorizontalWaterfall(string valueField) => Add("horizontalWaterfall", ("field", valueField));
        public ChartSeriesBuilder<T> Donut(string valueField, string categoryField = null) => Add("donut", ("field", valueField), ("categoryField", categoryField));
        public ChartSeriesBuilder<T> Pie(string valueField, string categoryField = null) => Add("pie", ("field", valueField), ("categoryField", categoryField));
        public ChartSeriesBuilder<T> Funnel(string valueField, string categoryField = null) => Add("funnel", ("field", valueField), ("categoryField", categoryField));
    }

    /// <summary>
    /// One builder serves every series kind in this stub, so options such as NeckRatio or Markers
    /// can be set on any series, while Kendo gives each series kind its own builder with only the
    /// options that kind takes.
    /// </summary>
    public class ChartSeriesBuilder<T> : OptionsBuilder<ChartSeriesBuilder<T>> where T : class
    {
        public ChartSeriesBuilder(string type) { Options["type"] = type; }

        public ChartSeriesBuilder<T> Name(string name) => Set("name", name);
        public ChartSeriesBuilder<T> Axis(string axis) => Set("axis", axis);
        public ChartSeriesBuilder<T> Field(string field) => Set("field", field);
        public ChartSeriesBuilder<T> Color(string color) => Set("color", color);
        public ChartSeriesBuilder<T> Style(Enum style) => Set("style", ChartOptions.Name(style));
        public ChartSeriesBuilder<T> Markers(bool visible) => Set("markers", new Dictionary<string, object> { { "visible", visible } });
        public ChartSeriesBuilder<T> VisibleInLegend(bool visible) => Set("visibleInLegend", visible);
        public ChartSeriesBuilder<T> NeckRatio(double ratio) => Set("neckRatio", ratio);
        public ChartSeriesBuilder<T> Aggregate(ChartSeriesAggregate aggregate) => Set("aggregate", ChartOptions.Name(aggregate));
        public ChartSeriesBuilder<T> Tooltip(Action<ChartTemplatedElementBuilder> configure) => Nested("tooltip", configure);
        public ChartSeriesBuilder<T> Labels(Action<ChartTemplatedElementBuilder> configure) => Nested("labels", configure);
        public ChartSeriesBuilder<T> Line(Action<ChartLineBuilder> configure) => Nested("line", configure);
    }

    /// <summary>Tooltips and labels: a client template, shown or not.</summary>
    public class ChartTemplatedElementBuilder : OptionsBuilder<ChartTemplatedElementBuilder>
    {
        public ChartTemplatedElementBuilder Template(string template) => Set("template", template);
        public ChartTemplatedElementBuilder Visible(bool visible) => Set("visible", visible);
        public ChartTemplatedElementBuilder Rotation(string rotation) => Set("rotation", rotation);
    }

    public class ChartLineBuilder : OptionsBuilder<ChartLineBuilder>
    {
        public ChartLineBuilder Style(Enum style) => Set("style", ChartOptions.Name(style));
    }

    public class ChartLegendBuilder : OptionsBuilder<ChartLegendBuilder>
    {
        public ChartLegendBuilder Labels(Action<ChartTemplatedElementBuilder> configure) => Nested("labels", configure);
        public ChartLegendBuilder Visible(bool visible) => Set("visible", visible);
        public ChartLegendBuilder Position(ChartLegendPosition position) => Set("position", ChartOptions.Name(position));
    }

    public class ChartCategoryAxisBuilder<T> : OptionsBuilder<ChartCategoryAxisBuilder<T>> where T : class
    {
        public ChartCategoryAxisBuilder<T> Name(string name) => Set("name", name);
        public ChartCategoryAxisBuilder<T> Title(string title) => Set("title", new Dictionary<string, object> { { "text", title } });
        public ChartCategoryAxisBuilder<T> Labels(Action<ChartTemplatedElementBuilder> configure) => Nested("labels", configure);
        public ChartCategoryAxisBuilder<T> Date() => Set("type", "date");
        public ChartCategoryAxisBuilder<T> MaxDateGroups(int groups) => Set("maxDateGroups", groups);
        public ChartCategoryAxisBuilder<T> BaseUnitStep(int step) => Set("baseUnitStep", step);
        public ChartCategoryAxisBuilder<T> AxisCrossingValue(params double[] values) => Set("axisCrossingValues", values);
    }

    /// <summary>The value axes of a chart.</summary>
    public class ChartValueAxisFactory<T> where T : class
    {
        public IList<ChartValueAxisBuilder> Axes { get; } = new List<ChartValueAxisBuilder>();

        private ChartValueAxisBuilder Add(string type)
        {
            var axis = new ChartValueAxisBuilder();
            axis.Options["type"] = type;
            Axes.Add(axis);
            return axis;
        }

        public ChartValueAxisBuilder Numeric() => Add("numeric");
        public ChartValueAxisBuilder Date() => Add("date");
    }

    /// <summary>
    /// Numeric and date value axes share this one builder in this stub, while Kendo returns a
    /// separate builder for each axis type.
    /// </summary>
    public class ChartValueAxisBuilder : OptionsBuilder<ChartValueAxisBuilder>
    {
        public ChartValueAxisBuilder Name(string name) => Set("name", name);
        public ChartValueAxisBuilder Title(string title) => Set("title", new Dictionary<string, object> { { "text", title } });
        public ChartValueAxisBuilder Labels(Action<ChartTemplatedElementBuilder> configure) => Nested("labels", configure);
        public ChartValueAxisBuilder Min(double value) => Set("min", value);
        public ChartValueAxisBuilder Max(double value) => Set("max", value);
    }

    internal static class ChartOptions
    {
        /// <summary>An enum value as the client names it: "Smooth" is "smooth", "HorizontalWaterfall" "horizontalWaterfall".</summary>
        public static string Name(Enum value)
        {
            var name = value.ToString();
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }
    }

    /// <summary>Pivot columns or rows: each field, expanded or not.</summary>
    public class PivotDataSourceColumnFactory
    {
        public IList<PivotDataSourceFieldBuilder> Fields { get; } = new List<PivotDataSourceFieldBuilder>();
        public PivotDataSourceFieldBuilder Add(string name) { var f = new PivotDataSourceFieldBuilder(name); Fields.Add(f); return f; }
    }

    public class PivotDataSourceRowFactory
    {
        public IList<PivotDataSourceFieldBuilder> Fields { get; } = new List<PivotDataSourceFieldBuilder>();
        public PivotDataSourceFieldBuilder Add(string name) { var f = new PivotDataSourceFieldBuilder(name); Fields.Add(f); return f; }
    }

    public class PivotDataSourceFieldBuilder : OptionsBuilder<PivotDataSourceFieldBuilder>
    {
        public PivotDataSourceFieldBuilder(string name) { Options["name"] = name; }
        public PivotDataSourceFieldBuilder Expand(bool expand) => Set("expand", expand);
    }

    public class PivotDataSourceMeasureBuilder
    {
        public IList<string> MeasureValues { get; } = new List<string>();
        public PivotDataSourceMeasureBuilder Values(params string[] names) { foreach (var n in names) MeasureValues.Add(n); return this; }
    }

    /// <summary>The dimensions of the pivot cube, each with its caption.</summary>
    public class PivotAjaxDataSourceSchemaCubeDimensionFactory<T> where T : class
    {
        public IDictionary<string, PivotAjaxDataSourceSchemaCubeDimensionBuilder> Dimensions { get; } = new Dictionary<string, PivotAjaxDataSourceSchemaCubeDimensionBuilder>();
        public PivotAjaxDataSourceSchemaCubeDimensionBuilder Add(string name) => Dimensions[name] = new PivotAjaxDataSourceSchemaCubeDimensionBuilder();
    }

    public class PivotAjaxDataSourceSchemaCubeDimensionBuilder : OptionsBuilder<PivotAjaxDataSourceSchemaCubeDimensionBuilder>
    {
        public PivotAjaxDataSourceSchemaCubeDimensionBuilder Caption(string caption) => Set("caption", caption);
    }

    /// <summary>The measures of the pivot cube: field and aggregate of each.</summary>
    public class PivotAjaxDataSourceSchemaCubeMeasureFactory<T> where T : class
    {
        public IDictionary<string, PivotAjaxDataSourceSchemaCubeMeasureBuilder<T>> Measures { get; } = new Dictionary<string, PivotAjaxDataSourceSchemaCubeMeasureBuilder<T>>();
        public PivotAjaxDataSourceSchemaCubeMeasureBuilder<T> Add(string name) => Measures[name] = new PivotAjaxDataSourceSchemaCubeMeasureBuilder<T>();
    }

    public class PivotAjaxDataSourceSchemaCubeMeasureBuilder<T> : OptionsBuilder<PivotAjaxDataSourceSchemaCubeMeasureBuilder<T>> where T : class
    {
        public PivotAjaxDataSourceSchemaCubeMeasureBuilder<T> Field(string field) => Set("field", field);
        /// <summary>One of the client's aggregates by name (sum, average...).</summary>
        public PivotAjaxDataSourceSchemaCubeMeasureBuilder<T> AggregateName(string name) => Set("aggregate", name);
        /// <summary>A client aggregate function.</summary>
        public PivotAjaxDataSourceSchemaCubeMeasureBuilder<T> Aggregate(string function) => Set("aggregate", function);
        public PivotAjaxDataSourceSchemaCubeMeasureBuilder<T> Result(string function) => Set("result", function);
    }

    /// <summary>The columns of a tree list.</summary>
    public partial class TreeListColumnFactory<T> where T : class
    {
        public IList<TreeListColumnBuilder<T>> Columns { get; } = new List<TreeListColumnBuilder<T>>();
        public TreeListColumnBuilder<T> Add() { var c = new TreeListColumnBuilder<T>(); Columns.Add(c); return c; }
    }

    public partial class TreeListColumnBuilder<T> : OptionsBuilder<TreeListColumnBuilder<T>> where T : class
    {
        public TreeListColumnBuilder<T> Field(string field) => Set("field", field);
        public TreeListColumnBuilder<T> Title(string title) => Set("title", title);
        public TreeListColumnBuilder<T> Filterable(bool value) => Set("filterable", value);
        public TreeListColumnBuilder<T> Sortable(bool value) => Set("sortable", value);
        public TreeListColumnBuilder<T> Width(int pixels) => Set("width", pixels);
        public TreeListColumnBuilder<T> Template(string template) => Set("template", template);
        public TreeListColumnBuilder<T> HeaderTemplate(string template) => Set("headerTemplate", template);
    }
}
