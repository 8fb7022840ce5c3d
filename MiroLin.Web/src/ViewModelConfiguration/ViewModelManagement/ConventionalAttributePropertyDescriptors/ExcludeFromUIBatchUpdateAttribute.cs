using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Mark Property as "Fake" or "non-data", to exclude it from BatchUpdateViewModel
    /// </summary>
    /// <example>
    /// b => b.Add(
    ///     x => x.UIFeature_BatchUpdate_AssignManager_EmployeeId,
    ///                 prDescr => prDescr.SetExcludedFromBatchUpdate())
    /// </example>
    public sealed class ExcludeFromUIBatchUpdateAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Stores a fixed true under its own key; Add throws if the attribute is processed twice on
        /// the same metadata.
        /// </summary>
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            metadata.AdditionalValues.Add("ExcludeFromUIBatchUpdateAttribute", true);
        }
    }
}
