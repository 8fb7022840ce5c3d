/*
 * Carries delegates that decide, for a given HtmlHelper and string, whether a property renders
 * through a partial view and what view data to pass, plus a folder flag. Processing stores the
 * whole attribute in AdditionalValues under "UsePartialViewForProperty".
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class UsePartialViewForPropertyAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY = "UsePartialViewForProperty";

        public Func<HtmlHelper, string, bool> IsToUseFunc { get; }

        public bool IsToUseFolder { get; }

        public Func<HtmlHelper, string, object> GetViewData { get; }

        /// <summary>
        /// isToUseFolder defaults to true, and getViewData may be null (the descriptor passes null
        /// by default), so readers must check it before calling it.
        /// </summary>
        public UsePartialViewForPropertyAttribute(Func<HtmlHelper, string, bool> isToUse, Func<HtmlHelper, string, object> getViewData, bool isToUseFolder = true)
        {
            this.IsToUseFunc = isToUse;
            this.IsToUseFolder = isToUseFolder;
            this.GetViewData = getViewData;
        }
        private UsePartialViewForPropertyAttribute()
        {
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // Storing the instance lets readers call IsToUseFunc and GetViewData with the current
            // HtmlHelper.
            metadata.AdditionalValues.Add(KEY, this);
        }
    }
}
