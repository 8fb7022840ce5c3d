/*
 * Collects CSS class strings for a property and, when processed, joins them with single spaces
 * into one value stored in AdditionalValues under "cssClass".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public sealed class CssClassAttribute : Attribute, IMetadataAttribute
	{
		public const string CSS_CLASS = "cssClass";

		/// <summary>
		/// Each entry is the string a caller passed, which may already hold several space-separated
		/// classes; entries are neither split nor de-duplicated.
		/// </summary>
		private readonly List<string> _classes = new List<string>();

		public CssClassAttribute(string classes) => this._classes.Add(classes);
		public IReadOnlyList<string> Classes
		{
			get { return this._classes; }
		}

		public void AddClasses(string classes) => this._classes.Add(classes);
		public void Process(ModelMetadata metadata)
		{
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

			// For example, the entries "a b" and "c" give "a b c".
			metadata.AdditionalValues.Add(CSS_CLASS, string.Join(" ", this.Classes));
		}
	}
}
