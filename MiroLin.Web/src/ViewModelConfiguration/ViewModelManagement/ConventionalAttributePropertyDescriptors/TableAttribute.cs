/*
 * Holds a property's table settings and copies the ones that are set into
 * ModelMetadata.AdditionalValues when Process runs. The settings are a table name, an id field
 * name, names of parse and before-submit functions, and an updated-data storage value. Their
 * setters are internal, so they can only be filled from within this assembly.
 */
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Web.Mvc;


namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class TableAttribute : Attribute, IMetadataAttribute
	{
		public const string FIELD_NAME = "FieldName";
		/// <summary>
		/// The table name is stored under the key "Name", so readers must look it up through
		/// TABLE_NAME.
		/// </summary>
		public const string TABLE_NAME = "Name";
		public const string ID_FIELD_NAME = "IdFieldName";
		public const string PARSE_DATA_FUNC_NAME = "ParseDataFuncName";
		public const string BEFORE_SUBMIT_FUNC_NAME = "BeforeSubmitFuncName";
		public const string UPDATED_DATA_STORAGE = "UpdatedDataStorage";

		internal string Name { get; set; }
		internal string IdFieldName { get; set; }
		internal string BeforeSubmitFuncName { get; set; }
		internal string ParseDataFuncName { get; set; }
		internal string UpdatedDataStorage { get; set; }

		public void Process(ModelMetadata metadata)
		{
			if (metadata == null) { throw new ArgumentNullException(nameof(metadata)); }

			// Each setting is stored only if it has non-whitespace text, so readers must treat a
			// missing key as not set. Add throws if the key is already present in this metadata.
			if (!string.IsNullOrWhiteSpace(Name))
			{
				metadata.AdditionalValues.Add(TABLE_NAME, Name);
			}

			if (!string.IsNullOrWhiteSpace(IdFieldName))
			{
				metadata.AdditionalValues.Add(ID_FIELD_NAME, IdFieldName);
			}

			if (!string.IsNullOrWhiteSpace(BeforeSubmitFuncName))
			{
				metadata.AdditionalValues.Add(BEFORE_SUBMIT_FUNC_NAME, BeforeSubmitFuncName);
			}

			if (!string.IsNullOrWhiteSpace(ParseDataFuncName))
			{
				metadata.AdditionalValues.Add(PARSE_DATA_FUNC_NAME, ParseDataFuncName);
			}

			if (!string.IsNullOrWhiteSpace(UpdatedDataStorage))
			{
				metadata.AdditionalValues.Add(UPDATED_DATA_STORAGE, UpdatedDataStorage);
			}
		}
	}
}
