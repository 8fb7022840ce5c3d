/*
 * NonMapped view model contract: owner entity, flags, Initialize from an IEntity, and MapToModel.
 */
using MiroLin.BL;

namespace MiroLin.Web.ViewModels
{
    [NonMapped]
    public interface IViewModel
    {
        bool Default { get; set; }
        IEntity Owner { get; set; }

        bool WithExtenders { get; set; }
        bool UseVMValidationOnModelBind { get; set; }
        void Initialize(IEntity entity);
        void MapToModel();
    }
}
