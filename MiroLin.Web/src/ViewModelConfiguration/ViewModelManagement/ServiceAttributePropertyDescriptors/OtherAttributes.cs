/*
 * Two attributes: one merges another instance through a configurable callback, the other ties a
 * class to a view model configurator type and an id.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ServiceAttributePropertyDescriptors {
    public class ComplexAttribute : Attribute {
        public Action<ComplexAttribute> DoUnion { get; set; }

        public void Union(ComplexAttribute attribute) {
            // With no DoUnion set, Union does nothing.
            DoUnion?.Invoke(attribute);
        }
    }

    /// <summary>
    /// A class may carry several of these; the configurator type is required, the id may be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ViewModelAttribute : Attribute {
        public ViewModelAttribute(Type vmcType, string id) {
            if(vmcType == null) {
                throw new ArgumentNullException(nameof(vmcType));
            }

            ViewModelConfiguratorType = vmcType;
            ViewModelId = id;
        }

        public Type ViewModelConfiguratorType { get; }
        public string ViewModelId { get; }
    }
}
