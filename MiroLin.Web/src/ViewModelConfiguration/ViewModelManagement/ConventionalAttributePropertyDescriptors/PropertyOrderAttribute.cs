/*
 * Stores a property's display order number in ModelMetadata.AdditionalValues and reads it back,
 * giving 0 when none was stored.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public sealed class PropertyOrderAttribute : Attribute, IMetadataAttribute
	{
		public const string ORDER_NUMBER = "OrderNum";

		public int OrderNum { get; set; }

		public PropertyOrderAttribute(int orderNum)
		{
			OrderNum = orderNum;
		}

		public void Process(ModelMetadata metadata)
		{
			if (metadata == null) { throw new ArgumentNullException(nameof(metadata)); }
			// Dictionary Add throws if the key already exists, so one order value can be stored
			// per metadata instance.
			metadata.AdditionalValues.Add(ORDER_NUMBER, OrderNum);
		}

		public static int GetOrder(ViewProperty vp)
		{
			if (vp == null) { throw new ArgumentNullException(nameof(vp)); }

			return GetOrder(vp.Metadata);
		}

		public static int GetOrder(ModelMetadata vp)
		{
			if (vp == null) { throw new ArgumentNullException(nameof(vp)); }

			// The stored value is parsed from its string form, so any object whose ToString is an
			// integer is accepted; a missing key, a null value or unparsable text gives 0.
			if (vp.AdditionalValues.ContainsKey(ORDER_NUMBER) && vp.AdditionalValues[ORDER_NUMBER] is { } obj && int.TryParse(obj.ToString(), out var order))
			{
				return order;
			}

			return 0;
		}

		/// <summary>
		/// A group's order is that of its first member; First throws on an empty group.
		/// </summary>
		public static int GetOrder(IGrouping<string, ModelMetadata> list)
		{
			return GetOrder(list.First());
		}

		public static int GetOrder(IGrouping<string, ViewProperty> list)
		{
			return GetOrder(list.First());
		}

	}
}
