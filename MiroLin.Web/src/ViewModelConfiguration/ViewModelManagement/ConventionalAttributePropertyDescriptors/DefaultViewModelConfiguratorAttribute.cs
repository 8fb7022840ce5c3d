/*
 * Marker attribute for classes, with no members; its effect depends on code that checks for it.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultViewModelConfiguratorAttribute : Attribute
    {
    }
}
