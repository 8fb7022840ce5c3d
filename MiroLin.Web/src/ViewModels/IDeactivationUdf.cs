/*
 * Exposes one read-write boolean, DeactivateUdf, for implementers to set and read.
 */
namespace MiroLin.Web.ViewModels
{
    public interface IDeactivationUdf
    {
        bool DeactivateUdf { get; set; }
    }
}
