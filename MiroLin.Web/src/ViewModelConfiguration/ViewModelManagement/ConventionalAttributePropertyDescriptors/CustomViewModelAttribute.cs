/*
 * Records a configurator Type for later lookup; it implements no Process method and writes nothing
 * to metadata.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class CustomViewModelAttribute : Attribute
    {
        public CustomViewModelAttribute(Type viewModelConfigurator)
        {
            this.ViewModelConfigurator = viewModelConfigurator;
        }

        public Type ViewModelConfigurator { get; }
    }
}
