/*
 * Renders a single attached-file property either as an attachments panel or inside a responsive
 * grid layout together with sibling fields. ToHtml registers a layout builder under the property
 * name in the metadata's AdditionalValues for the length of the render. A call made while that
 * entry is present goes straight to the "AttachmentsPanel" partial, whose model GetAttachmentModel
 * builds, instead of building another layout. Options set through the fluent setters take
 * precedence over a FileAttachment attribute found in the metadata, and that attribute takes
 * precedence over built-in defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.Web.Models.AttachmentModel;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
	public class FileStoreBuilder : BaseFileStoreBuilder
	{
		public const string TypeName = "AttachedFileStore";

		private FileAttachmentAttribute _fileAttachmentAttr;

		private FileStoreBuilder()
		{

		}

		public FileStoreBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
			: base(helper, propertyName, isForEdit)
		{
			// Null leaves both options undecided, so GetAttachmentModel falls back to the
			// attribute and then to true.
			IsShowToggleBar = null;
			IsEncrypted = null;
		}

		public FileStoreBuilder(HtmlHelper helper, ModelMetadata property, string propertyName, bool isForEdit = false)
			: this(helper, propertyName, isForEdit)
		{
			// Presetting the metadata skips the base class lookup by name.
			_modelMetadata = property;
		}

		private string AlternativeFileName { get; set; }

		private string AlternativeFileDescription { get; set; }

		private string FileTypeRegExp { get; set; }

		private bool? IsShowToggleBar { get; set; }

		private bool? IsEncrypted { get; set; }

		/// <summary>
		/// A found attribute is cached; a missing one is looked up again on each read because null
		/// isn't cached.
		/// </summary>
		private FileAttachmentAttribute FileAttachmentAttr => _fileAttachmentAttr ?? (_fileAttachmentAttr = this.GetFileAttachmentAttr());

		private FileAttachmentAttribute GetFileAttachmentAttr()
		{
			// The attribute sits in AdditionalValues under a key that MetadataAttributeHelper
			// builds from the "FileAttachment" prefix; a missing key or a value of another type
			// gives null.
			var typeAttrPrefix = MetadataAttributeHelper.GetPrefix(this.ModelMetadata, "FileAttachment");

			object attr;
			if (!this.ModelMetadata.AdditionalValues.TryGetValue(typeAttrPrefix, out attr))
				return null;

			return attr as FileAttachmentAttribute;
		}

		internal AttachmentModel GetAttachmentModel()
		{
			var attachements = new List<AttachmentInfoModel>();

			AttachmentInfoModel model;
			// Only an AttachedFileStore model contributes an entry; otherwise the panel gets an
			// empty list.
			if (this.TryGetAttachmentInfoModel(out model))
				attachements.Add(model);

			var isFileAttachment = this.FileAttachmentAttr != null;
			// The builder's own pattern wins, then the attribute's, then a default that accepts
			// image and PDF extensions: "scan.jpeg" matches, "notes.txt" does not.
			var fileTypeRegExp = this.FileTypeRegExp ?? (isFileAttachment ? this._fileAttachmentAttr.FileTypeRegExp : "(\\.|\\/)(jpe?g|png|gif|tiff|bmp|pdf)$");

			// With an attribute, the order is setter value, then attribute value, then true.
			// Without one, the result is always true, even after SetIsShowToggleBar(false).
			var isToggleBarShow = isFileAttachment ? this.IsShowToggleBar ?? this._fileAttachmentAttr.IsShowToggleBar ?? true : true;
			var title = isFileAttachment ? this._fileAttachmentAttr.AttachmentSectionTitle : null;
			// Same rule as the toggle bar: without an attribute, encryption is always on.
			var isEncrypted = isFileAttachment ? this.IsEncrypted ?? this._fileAttachmentAttr.IsEncrypted ?? true : true;

			return GetAttachmentModel(true, attachements, fileTypeRegExp, title, isToggleBarShow, isEncrypted);
		}

		private static bool IsFileStorePropertyMetadata(ModelMetadata property, string propName1, string propName2)
		{
			// The prefix match is ordinal and case-sensitive: "TypeId" and "RoleName" pass,
			// "typeId" does not.
			return property.PropertyName.StartsWith(propName1, StringComparison.Ordinal) || property.PropertyName.StartsWith(propName2, StringComparison.Ordinal);
		}

		private ResponsiveGridLayoutBuilder GetResponsiveGridLayoutBuilder(string propertyName)
		{
			// The part before the last dot becomes the layout's property name: "Entity.Scan" gives
			// "Entity", while "Scan" gives null.
			var lastDotPos = propertyName.LastIndexOf(".", StringComparison.Ordinal);
			var innerProp = lastDotPos < 0 ? null : propertyName.Substring(0, lastDotPos);

			// Only the first AdditionalValues key starting with "Group_" is considered.
			var groupName = ModelMetadata.AdditionalValues.Keys.FirstOrDefault(k => k.StartsWith("Group_", StringComparison.Ordinal));
			PropertyGroup group;

			if (string.IsNullOrWhiteSpace(groupName) || (group = ModelMetadata.AdditionalValues[groupName] as PropertyGroup) == null)
				return new ResponsiveGridLayoutBuilder(HtmlHelper, Editable, innerProp, 3, false);

			var layoutBuilder = group.LayoutBuilder as ResponsiveGridLayoutBuilder;
			if (layoutBuilder == null)
				return new ResponsiveGridLayoutBuilder(HtmlHelper, Editable, innerProp, 3, false);

			// A group's layout builder is shared, so this retargets it for every later user of
			// that group.
			layoutBuilder.ForPropertyName = innerProp;
			return layoutBuilder;
		}

		private int GetPropertyMetadataOrder(ModelMetadata metadata)
		{
			object metaOrder;
			// A missing, null or non-integer "OrderNum" sorts as 0; "5" sorts as 5.
			if (!metadata.AdditionalValues.TryGetValue("OrderNum", out metaOrder) || metaOrder == null)
				return 0;

			int result;
			if (!int.TryParse(metaOrder.ToString(), out result))
				return 0;

			return result;
		}

		private void PrepareCustomAttachment(ModelMetadata modelMetadata)
		{
			// Pushes this builder's options into the metadata as a FileAttachment attribute so the
			// layout renders the file with them, then applies a LabelSupressAttribute as well.
			var attrProcessor = new FileAttachmentAttribute(this.FileTypeRegExp, null, this.IsShowToggleBar, this.IsEncrypted);
			attrProcessor.Process(modelMetadata);

			var labelSupressAttr = new LabelSupressAttribute(true, false);
			labelSupressAttr.Process(modelMetadata);
		}

		public MvcHtmlString ToHtml(bool isCustom = false)
		{
			var propertyName = this.PropertyName;
			var modelMetadata = this.ModelMetadata;
			var additionalValues = modelMetadata.AdditionalValues;

			// A call made while this property's layout entry is present renders the panel directly
			// rather than nesting another layout.
			if (additionalValues.ContainsKey(propertyName) &&
				additionalValues[propertyName] as ResponsiveGridLayoutBuilder != null)
			{
				return HtmlHelper.Partial("AttachmentsPanel", this.GetAttachmentModel(), HtmlHelper.ViewData);
			}

			var layoutBuilder = this.GetResponsiveGridLayoutBuilder(propertyName);
			// The finally below removes this entry whatever the outcome, so the guard above only
			// holds during this render.
			additionalValues.Add(propertyName, layoutBuilder);
			try
			{
				string html;
				if (isCustom)
				{
					// If skip rules apply to this property, "DoSkip" is removed for the render so
					// the layout still outputs it. Afterwards "DoSkip" is set to the flag, so the
					// key exists even if it didn't before.
					var skipAttrPresents = SkipAttribute.IsToSkip(HtmlHelper, modelMetadata);

					if (skipAttrPresents)
						additionalValues.Remove("DoSkip");
					try
					{
						this.PrepareCustomAttachment(modelMetadata);
						html = layoutBuilder.GetHtmlStringFrom(new[] { modelMetadata });
					}
					finally
					{
						additionalValues["DoSkip"] = skipAttrPresents;
					}
				}
				else
				{
					// Non-custom mode renders the sibling properties whose names start with "Type"
					// or "Role" alongside the file, and tags each of them with this property name
					// as "CustomPropertyPrefix".
					var metadatas = ModelMetadataProviders.Current.GetMetadataForProperties(ModelMetadata.Model, ModelMetadata.ModelType)
										.Where(p => IsFileStorePropertyMetadata(p, "Type", "Role"))
										.OfType<ModelMetadata>()
										.ToList();

					metadatas.ForEach(md => md.AdditionalValues.Add("CustomPropertyPrefix", PropertyName));

					metadatas.Add(ModelMetadata);
					// OrderBy is stable, so entries with equal order keep list order, and the file
					// property comes after siblings that share its order.
					html = layoutBuilder.GetHtmlStringFrom(metadatas.OrderBy(this.GetPropertyMetadataOrder));
				}

				return new MvcHtmlString(html);
			}
			finally
			{
				additionalValues.Remove(propertyName);
			}
		}

		public FileStoreBuilder SetAlternativeFileName(string fileName)
		{
			this.AlternativeFileName = fileName;
			return this;
		}

		public FileStoreBuilder SetAlternativeFileDescription(string fileDesc)
		{
			this.AlternativeFileDescription = fileDesc;
			return this;
		}

		public FileStoreBuilder SetFileTypeRegExp(string fileTypeRegExp)
		{
			this.FileTypeRegExp = fileTypeRegExp;
			return this;
		}

		public FileStoreBuilder SetIsShowToggleBar(bool? isShowToggleBar)
		{
			this.IsShowToggleBar = isShowToggleBar;
			return this;
		}

		internal FileStoreBuilder SetEncrypted(bool? encrypted)
		{
			this.IsEncrypted = encrypted;
			return this;
		}

		public static bool IsFileAttachment(ModelMetadata property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			// Both conditions must hold: a "CustomType" entry must exist and DataTypeName must
			// equal "AttachedFileStore" exactly.
			return property.AdditionalValues.ContainsKey("CustomType") &&
				(string.CompareOrdinal(property.DataTypeName, TypeName) == 0);
		}
	}
}
