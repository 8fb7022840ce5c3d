/*
 * Supplies a property's list of string items through a delegate that runs on every Process call.
 * The result is stored in AdditionalValues under "CustomListData", after TemplateHint has been set
 * to that same name.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class CustomStringListAttribute : Attribute, IMetadataAttribute
    {
        public const string CUSTOM_LIST_DATA = "CustomListData";

        public CustomStringListAttribute(Func<IList<CustomStringListItem>> delegatFunc, bool includeEmpty)
        {
            this.ProcessingFunc = delegatFunc;
            this.IncludeEmpty = includeEmpty;
        }

        private Func<IList<CustomStringListItem>> ProcessingFunc { get; }
        private bool IncludeEmpty { get; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // TemplateHint is assigned first because the AdditionalValues key below is read back
            // from it, so the template name and the data key are both "CustomListData".
            metadata.TemplateHint = TemplateHint;
            // When IncludeEmpty is true, the returned list must accept Insert: an array or
            // read-only list throws NotSupportedException there, and a null result throws
            // NullReferenceException.
            IList<CustomStringListItem> models = this.ProcessingFunc.Invoke();
            if (this.IncludeEmpty)
            {
                // The blank item goes in at index 0, so it comes before every supplied item.
                models.Insert(0, new CustomStringListItem { Value = string.Empty, Name = string.Empty });
            }

            metadata.AdditionalValues.Add(metadata.TemplateHint, models);
        }

        public static string TemplateHint => CUSTOM_LIST_DATA;
    }
}
