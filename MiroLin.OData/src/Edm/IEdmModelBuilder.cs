/*
 * Exposes a built EDM model for OData configuration to use.
 */
using Microsoft.OData.Edm;

namespace MiroLin.OData.Edm
{
    public interface IEdmModelBuilder
    {
        IEdmModel Model { get; }
    }
}
