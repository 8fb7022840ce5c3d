using System.Runtime.InteropServices;

namespace MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces
{
    /// <summary>
    /// Data type attribute that supplies an MVC template hint.
    /// </summary>
    public interface IConventionalDataTypeAttribute : _Attribute
    {
        /// <summary>
        /// Gets the template hint
        /// </summary>
        string TemplateHint { get; }
    }
}
