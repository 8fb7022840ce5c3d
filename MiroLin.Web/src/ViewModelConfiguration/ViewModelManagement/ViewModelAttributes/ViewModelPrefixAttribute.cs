/*
 * Carries a prefix that EntityCustomTypeDescriptor puts, with a dot, in front of a non-blank
 * component property path.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes {
    public sealed class ViewModelPrefixAttribute : Attribute {
        public const string Key = "ViewModalPrefix";
        private ViewModelPrefixAttribute() { }

        public ViewModelPrefixAttribute(string prefix) {
            this.Prefix = prefix;
        }

        public string Prefix { get; }
    }
}
