using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Marks a property whose value is not to be saved; the flag is stored under the DoNotSave key
    /// in the property's display metadata.
    /// </summary>
    public sealed class DoNotSaveAttribute : System.Attribute, IMetadataAttribute
    {
        public const string DoNotSave = "DoNotSave";

        public DoNotSaveAttribute(bool notSave)
        {
            NotSave = notSave;
        }

        public DoNotSaveAttribute()
            : this(true)
        {
        }

        /// <summary>
        /// Set this property to indicate whether this property should be not saved
        /// When this attribute is used without Do not save indication, then everything is not saved.
        /// </summary>
        public bool NotSave { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new System.ArgumentNullException(nameof(metadata));
            // Dictionary Add throws if DoNotSave is already present, so Process must run at most
            // once per metadata instance.
            metadata.AdditionalValues.Add(DoNotSave, NotSave);
        }
    }
}
