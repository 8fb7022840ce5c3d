using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces
{
    /// <summary>
    /// Attribute that adjusts MVC model metadata when metadata is built.
    /// </summary>
    public interface IMetadataAttribute
    {
        /// <summary>
        /// Processes a model metadata property
        /// </summary>
        /// <param name="metadata">Metadata to process</param>
        void Process(ModelMetadata metadata);
    }
}
