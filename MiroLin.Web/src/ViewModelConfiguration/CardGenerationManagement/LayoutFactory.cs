using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    /// <summary>
    /// Represent factory that create different layouts.
    /// </summary>
    public static class LayoutFactory
    {
        /// <summary>
        /// Create layout builder.
        /// </summary>
        /// <param name="type">Type of builder that already implement <see cref="IPropertiesLayoutBuilder"/>.</param>
        /// <param name="helper"><see cref="HtmlHelper"/>.</param>
        /// <param name="isForEdit">Is create layout for edit card.</param>
        /// <param name="forProperty">For which property created layout.</param>
        public static IPropertiesLayoutBuilder CreatePropertyLayoutBuilder(Type type, HtmlHelper helper, bool isForEdit = false, string forProperty = null)
        {
            if (type != null)
            {
                // The type needs a public constructor taking (HtmlHelper, bool, string). If none
                // matches, Activator throws MissingMethodException rather than returning null. The
                // "as" cast yields null only when the created object does not implement
                // IPropertiesLayoutBuilder.
                return Activator.CreateInstance(type, helper, isForEdit, forProperty) as IPropertiesLayoutBuilder;
            }

            // A missing type gives null, so callers must check the result.
            return null;
        }
        /// <summary>
        /// Create layout builder.
        /// </summary>
        /// <param name="type">Type of builder that already implement <see cref="ILayoutBuilder"/>.</param>
        /// <param name="propertiesLayoutBuilder">Instance of <see cref="IPropertiesLayoutBuilder"/>.</param>
        /// <param name="isForEdit">Is create layout for edit card.</param>
        /// <param name="forProperty">For which property created layout.</param>
        public static ILayoutBuilder CreateLayoutBuilder(Type type, IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false, string forProperty = null)
        {
            if (type != null)
            {
                // Each branch needs a different constructor: (IPropertiesLayoutBuilder, bool,
                // string) when a properties builder is given, otherwise (bool, string, bool) with
                // the last argument fixed to false. If the required constructor is missing,
                // Activator throws instead of returning null.
                return propertiesLayoutBuilder != null ? Activator.CreateInstance(type, propertiesLayoutBuilder, isForEdit, forProperty) as ILayoutBuilder
                    : Activator.CreateInstance(type, isForEdit, forProperty, false) as ILayoutBuilder;
            }

            return null;
        }
        /// <summary>
        /// Create layout builder.
        /// </summary>
        /// <param name="type">Type of builder that already implement <see cref="ILayoutBuilder"/>.</param>
        /// <param name="helper"><see cref="HtmlHelper"/>.</param>
        /// <param name="isForEdit">Is create layout for edit card.</param>
        /// <param name="forProperty">For which property created layout.</param>
        public static ILayoutBuilder CreateLayoutBuilder(Type type, HtmlHelper helper, bool isForEdit = false, string forProperty = null)
        {
            if (type != null)
            {
                // Same two-way constructor choice as the overload above, keyed on helper instead.
                // A null forProperty still matches any string parameter.
                return helper != null ? Activator.CreateInstance(type, helper, isForEdit, forProperty) as ILayoutBuilder
                    : Activator.CreateInstance(type, isForEdit, forProperty, false) as ILayoutBuilder;
            }

            return null;
        }
    }
}
