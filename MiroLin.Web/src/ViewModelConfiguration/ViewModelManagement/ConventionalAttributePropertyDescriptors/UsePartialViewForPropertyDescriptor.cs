/*
 * Extension that attaches a UsePartialViewForPropertyAttribute to a descriptor and returns it for
 * chaining.
 */
using System;
using System.Web.Mvc;


namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class UsePartialViewForPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetUsePartialViewForProperty(this PropertyMetadataDescriptor propertyDesc, Func<HtmlHelper, string, bool> isToUse, Func<HtmlHelper, string, object> getViewData = null, bool isToUseFolder = true)
        {
            if (propertyDesc == null)
            {
                throw new ArgumentNullException(nameof(propertyDesc));
            }

            // Defaults pass straight through: with no getViewData, the attribute holds a null
            // view-data delegate, and isToUseFolder stays true unless false is given.
            propertyDesc.AddAttribute(new UsePartialViewForPropertyAttribute(isToUse, getViewData, isToUseFolder));
            return propertyDesc;
        }
    }
}
