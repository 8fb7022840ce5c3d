/*
 * Defines the list-item DTOs that carry column, grouping, sorting, detail and condition-format
 * settings between the configuration UI and helpers such as DetailParametersHelper. Properties
 * marked JsonProperty serialize under those camelCase names, and unmarked ones use the
 * serializer's default naming. Members marked JsonIgnore, such as Order and IsMapped, are neither
 * written to nor read from JSON.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models;
using MiroLin.BL;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
	[DebuggerDisplay("{Id}")]
	public class ColumnListItem : BaseTreeListNode
	{
		[JsonProperty("caption")]
		public string Caption { get; set; }

		[JsonProperty("aggregate")]
		public AggregateFunction Aggregate { get; set; }

		/// <summary>
		/// Starts as an empty list, so a payload without this key still gives a usable collection.
		/// </summary>
		[JsonProperty("aggregates")]
		public List<EntityViewColumnAggregate> Aggregates { get; set; } = new List<EntityViewColumnAggregate>();

		[JsonProperty("modifier")]
		public ViewColumnModifier Modifier { get; set; }

		[JsonProperty("verticalColumnNum")]
		public int VerticalColumnNum { get; set; }

		[JsonProperty("isMultiRowColumn")]
		public bool IsMultiRowColumn { get; set; }

		[JsonProperty("isFrozen")]
		public bool IsFrozen { get; set; }

		[JsonProperty("aggregateFilterId")]
		public long? AggregateFilterId { get; set; }

		public ColumnFunctionDTO ColumnFunctionData { get; set; }

		[JsonIgnore]
		public bool IsMapped { get; set; }

		[JsonIgnore] public int Order { get; set; }
	}

	public class GroupingListItem : BaseTreeListNode
	{
		[JsonProperty("isCollapsed")]
		public bool IsCollapsed { get; set; }

		[JsonProperty("caption")]
		public string Caption { get; set; }

		public ColumnFunctionDTO ColumnFunctionData { get; set; }

		[JsonIgnore]
		public int Order { get; set; }
	}

	public class SortingListItem : BaseTreeListNode
	{
		[JsonProperty("asc")]
		public bool? Asc { get; set; }

		[JsonIgnore]
		public int Order { get; set; }
	}

	public class DetailListItem : BaseTreeListNode
	{
		/// <summary>
		/// FilterConfigId and LayoutConfigId are copied into a detail parameter's FilterId and
		/// LayoutId. DetailParametersHelper fills them with 0 when the parameter has no value.
		/// </summary>
		public long FilterConfigId { get; set; }
		public long LayoutConfigId { get; set; }
		/// <summary>
		/// Zero means no page. DetailParametersHelper sets the parameter's Page from this value
		/// rather than from Page.
		/// </summary>
		public long PageId { get; set; }
		public DetailPageConfiguration Page { get; set; }

		[JsonIgnore]
		public int Order { get; set; }
	}

	/// <summary>
	/// Unlike the other items, it does not derive from BaseTreeListNode, so it declares its own
	/// numeric Id.
	/// </summary>
	public class ConditionConfigurationListItem
	{
		[JsonProperty("id")]
		public long Id { get; set; }

		[JsonProperty("conditionId")]
		public int ConditionId { get; set; }

		[JsonProperty("conditionIsNot")]
		public bool ConditionIsNot { get; set; }

		[JsonProperty("conditionIsRow")]
		public bool ConditionIsRow { get; set; }

		[JsonProperty("format")]
		public string Format { get; set; }

		public IEnumerable<string> Columns { get; set; }

		[JsonIgnore]
		public int Order { get; set; }
	}
}
