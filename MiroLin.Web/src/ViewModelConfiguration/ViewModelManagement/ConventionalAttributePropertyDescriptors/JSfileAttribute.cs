/*
 * Binds a script file name and card mode to a property. The attribute wraps them in a JSfileData
 * and, on processing, stores that data object, not the attribute itself, under the JSfileName key.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public class JSfileData
    {
        public string FileName { get; set; }
        public CardMode Mode { get; set; }
    }
    public sealed class JSfileAttribute : Attribute, IMetadataAttribute
    {
        public const string JSfileNameKey = "JSfileName";

        public JSfileAttribute(string jsFileName, CardMode mode)
        {
            JSfileData = new JSfileData
            {
                FileName = jsFileName,
                Mode = mode
            };
        }

        /// <summary>
        /// The private parameterless constructor leaves JSfileData null, so outside code can only
        /// use the public constructor.
        /// </summary>
        private JSfileAttribute()
        {
        }

        private JSfileData JSfileData { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            // Add throws if the key is already present in this metadata.
            metadata.AdditionalValues.Add(JSfileNameKey, JSfileData);
        }
    }
}
