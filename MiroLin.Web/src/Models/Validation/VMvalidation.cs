using System;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using MiroLin.BL.Serialization;
using System.Linq;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Web.Models.Validation
{
	/// <summary>
	/// Helpers for rules that apply only to view-model validation, marked by the VM_VALIDATION_ONLY
	/// tag.
	/// </summary>
	public static class VMvalidation
	{
		/// <summary>
		/// ETechMgmt specific constant used for VM validation purposes (i.e. using this tag special validation mode is applied)
		/// </summary>
		public const string VM_VALIDATION_ONLY = "VM_VALIDATION_ONLY";

		/// <summary>Constraint accepting instance expression delegate</summary>
		/// <param name="validatedInstance">Type to validate</param>
		/// <param name="isValidDelegate">Expression delegate used to validate instances</param>
		/// <param name="tags">optional Tags</param>
		/// <returns>constraint configurator</returns>
		public static IChainableConstraint<IInstanceConstraints<T>> ByForPresentationOnly<T>(
			this IInstanceConstraints<T> validatedInstance, Func<T, IConstraintValidatorContext, bool> isValidDelegate, params object[] tags) where T : class
		{
		    if (validatedInstance == null) throw new ArgumentNullException("validatedInstance");

		    // With no caller tags the shared one-element array is reused instead of allocating a
		    // new one.
		    if (tags == null || tags.Length == 0) return validatedInstance.By(isValidDelegate).WithTags(VM_VALIDATION_ONLY_ARR);

		    var tagsCount = tags.Length;
		    // Caller tags are kept in order and the marker tag is appended last, e.g. two tags
		    // give a three-element array.
		    var newTags = new object[tagsCount + 1];
		    Array.Copy(tags, newTags, tagsCount);
		    newTags[tagsCount] = VM_VALIDATION_ONLY;

		    return validatedInstance.By(isValidDelegate).WithTags(newTags);
	    }

		/// <summary>
		/// Shared array; callers must not modify its contents, or every rule tagged through it
		/// changes.
		/// </summary>
		public static readonly object[] VM_VALIDATION_ONLY_ARR = {VM_VALIDATION_ONLY};
	}



	/// <summary>
	///   Custom converter converting c# arrays to JS arrays.
	/// </summary>
	public class CustomTagCollectionConverter : JsonConverter
	{
		public CustomTagCollectionConverter() { }

		public override bool CanConvert(Type objectType)
		{
			// Only types implementing ISet<T> are handled, so tag sets go out as JSON arrays.
			return objectType.GetImplementedGenericInterface(typeof(ISet<>)) != null;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			throw new NotImplementedException();
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (serializer == null) throw new ArgumentNullException("serializer");

			var tags = value as ICollection<object>;
			if (tags == null) throw new InvalidOperationException("We should not have entered here. Pls check this.CanConvert()");

			Array arrayToSerialize = null;

			// The element type of the first tag decides the output: value types and strings are
			// written as the whole set, otherwise the first tag itself is expected to be an array.
			// An empty set writes null.
			var firstTag = tags.FirstOrDefault();
			if (firstTag != null)
			{
				var firstTagType = firstTag.GetType();
				if (firstTagType.IsValueType || firstTagType == typeof (String)) arrayToSerialize = tags.ToArray();
				else arrayToSerialize = tags.FirstOrDefault() as Array;
			}

			serializer.Serialize(writer, arrayToSerialize);
		}
	}

	/// <summary>
	///   Custom JSON resolver performing client JS compatible conversion for validation
	///   attributes (converting all property names to lower case to work with jQuery.Validate library)
	/// </summary>
	public class ValidationAttributeResolver : DefaultContractResolver
	{
		protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
		{
			var originalPropertiesList = base.CreateProperties(type, memberSerialization);

			var convertedPropertyList = new List<JsonProperty>();
			foreach (var prop in originalPropertiesList)
			{
				var propName = prop.PropertyName;
				// TypeId is dropped so the attribute's own identity never reaches the client.
				if (String.CompareOrdinal(propName, "TypeId") == 0) continue;
				// Names are lower-cased in invariant culture, so "MinLength" becomes "minlength"
				// on any server culture.
				prop.PropertyName = propName.ToLowerInvariant();
				convertedPropertyList.Add(prop);
			}

			return convertedPropertyList;
		}

		public static string GetClientObjectString(object attr)
		{
			return JSON.SerializeObject(attr, new JsonSerializerSettings
			{
				ContractResolver = new ValidationAttributeResolver(),
				Converters = new List<JsonConverter>
				{
					new NextJsonDateTimeConverter(UserCultureLocalizationHelper.ShortDateFormat),
					new CustomTagCollectionConverter()
				}
			});
		}
	}
}
