/*
 * Extension method that flags a property descriptor as not to be saved by attaching a
 * DoNotSaveAttribute, then returns the descriptor for chaining.
 */
namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class DoNotSavePropertyDescriptor
    {
        /// <summary>
        /// Set that this property should be not saved
        /// </summary>
        /// <param name="propertyDescriptor">propertyDescriptor instance</param>
        public static PropertyMetadataDescriptor SetNotSave(this PropertyMetadataDescriptor propertyDescriptor, bool noSave=true)
        {
            if (propertyDescriptor == null)
                throw new System.ArgumentNullException(nameof(propertyDescriptor));
            // Passing false adds nothing rather than a false-valued attribute, so it never clears
            // an attribute added earlier.
            if (noSave)
                propertyDescriptor.AddAttribute(new DoNotSaveAttribute(noSave));

            return propertyDescriptor;
        }
    }
}
