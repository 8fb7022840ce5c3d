using System;
using System.Web.Mvc;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Holds lookup filter parameters, either fixed or produced by a delegate.
    /// </summary>
    public sealed class LookupPropertyPrefilterAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY_NAME = "LookupPropertyPrefilter";

        public LookupPropertyPrefilterAttribute(EntityFilterParameters filterParameters)
        {
            this.FilterParameters = filterParameters;
        }

        public LookupPropertyPrefilterAttribute(Func<EntityFilterParameters> filterParametersFunc)
        {
            this.FilterParametersFunc = filterParametersFunc;
        }

        public EntityFilterParameters FilterParameters { get; set; }

        public Func<EntityFilterParameters> FilterParametersFunc { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The delegate wins over a fixed value and is re-run on every Process call,
            // its result held on a per-call copy of the attribute.
            var attribute = this;
            if (this.FilterParametersFunc != null)
            {
                attribute = new LookupPropertyPrefilterAttribute(this.FilterParametersFunc())
                {
                    FilterParametersFunc = this.FilterParametersFunc
                };
            }

            // The attribute (or its per-call copy) is stored, so readers use FilterParameters
            // after this evaluation.
            metadata.AdditionalValues.Add(KEY_NAME, attribute);
        }
    }
}
