using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Display options for a flags enum, stored whole under Key.
    /// </summary>
    public sealed class FlagsEnumAttribute : Attribute, IMetadataAttribute
    {
        public const string Key = "FlagsEnum";

        public bool IsToShowPropertyCaption { get; }
        public bool IsRequired { get; }
        public bool HideNoneValue { get; }

        /// <param name="isToShowPropertyCaption"> Indicates if a Caption of source Property is displayed 
        ///     to identify Enum Flags component
        ///     Need to be set <b>FALS</b>E when this Flages Enum displayed in MultiEditors (grouped inline properties)
        /// </param>
        /// <param name="noneValue">It is an assumption.
        ///     There isn't any UI opportunity to select "None" as an Enum property value.
        ///     CheckBos choices are setting an Enum property to a proper value.
        ///     The 'None' option is assumed and the input data is filling with 'noneValue'. By Default '0'
        /// </param>
        /// <param name="isRequired">Indicates whether a choice for the input data must be made and is required</param>
        public FlagsEnumAttribute(bool isToShowPropertyCaption = true,
                                    byte noneValue = 0, bool isRequired = true, bool hideNoneValue = false)
        {
            IsToShowPropertyCaption = isToShowPropertyCaption;
            NoneValue = noneValue;
            IsRequired = isRequired;
            HideNoneValue = hideNoneValue;
        }

        /// <summary>
        /// Settable after construction, unlike the other options.
        /// </summary>
        public byte NoneValue { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            metadata.AdditionalValues.Add(Key, this);
        }
    }
}
