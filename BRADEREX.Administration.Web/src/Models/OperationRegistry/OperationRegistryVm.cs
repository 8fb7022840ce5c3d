using AutoMapper;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.OperationRegistry
{
    /// <summary>
    /// View model that is itself an OperationRegistry plus card flags. Values move between it and
    /// the entity through the shared mapper.
    /// </summary>
    public class OperationRegistryVm : MiroLin.Tech.BL.RecEngine.OperationRegistry, IViewModel<MiroLin.Tech.BL.RecEngine.OperationRegistry>
    {
        /// <summary>
        /// Показывает, является ли это по умолчанию или нет.
        /// </summary>
        public bool Default { get; set; } = true;

        /// <summary>
        /// Признак наличия методов расширения.
        /// </summary>
        public bool WithExtenders { get; set; } = true;

        /// <summary>
        /// Ввод валидации при передаче параметров методов.
        /// </summary>
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        /// <summary>
        /// Not stored on the entity. It is filled only by the profile's AfterMap, from the job's
        /// handler name.
        /// </summary>
        public string TaskName { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map((entity as MiroLin.Tech.BL.RecEngine.OperationRegistry), this);
        }

        public void MapToModel()
        {
            // Maps onto Owner, so Owner must be the run being saved. The as-cast yields null when
            // Owner is not an OperationRegistry.
            ViewModelHelper.Mapper.Map(this, (Owner as MiroLin.Tech.BL.RecEngine.OperationRegistry));
        }
    }
}
