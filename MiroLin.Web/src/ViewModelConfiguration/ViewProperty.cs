/*
 * Holds one view property's prefix, simple-type flag, CustomType and MVC ModelMetadata as settable
 * values.
 */
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class ViewProperty
    {
        public string Prefix { get; set; }

        public bool IsSimple { get; set; }

        public CustomType CustomType { get; set; }

        public ModelMetadata Metadata { get; set; }
    }
}
