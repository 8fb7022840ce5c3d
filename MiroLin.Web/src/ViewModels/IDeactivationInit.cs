/*
 * Hooks to prepare a view model for deactivation or activation, plus a context flag.
 */
namespace MiroLin.Web.ViewModels
{
    public interface IDeactivationInit
    {
        void InitForDeactivation();
        void InitForActivation();
        bool IsDeactivationContext { get; }
    }
}
