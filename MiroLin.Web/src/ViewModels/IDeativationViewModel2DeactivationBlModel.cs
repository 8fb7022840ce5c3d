/*
 * Untyped contract converting a view model into an IEntityActivableModel.
 */
using MiroLin.BL;

namespace MiroLin.Web.ViewModels
{
    public interface IDeativationViewModel2DeactivationBlModel
    {
        IEntityActivableModel Convert2BlModel();
    }
}
