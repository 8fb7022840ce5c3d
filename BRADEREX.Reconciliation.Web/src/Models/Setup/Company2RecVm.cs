/*
 * Editable view model for Company2Rec that copies itself to and from the entity through the shared
 * AutoMapper instance.
 */
using AutoMapper;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
    public class Company2RecVm : Company2Rec, IViewModel<Company2Rec>
    {
        #region IViewModel
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<Company2Rec, Company2RecVm>(entity as Company2Rec, this);
        }

        public void MapTo(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<Company2RecVm, Company2Rec>(this, entity as Company2Rec);
        }

        /// <summary>
        /// Default and WithExtenders always read true, and assigned values are discarded.
        /// </summary>
        public bool Default { get => true; set { } }

        public bool WithExtenders { get => true; set { } }

        public bool UseVMValidationOnModelBind { get; set; }

        #endregion

        /// <summary>
        /// Owner has to be set before MapToModel is called, because MapToModel writes into it.
        /// </summary>
        public IEntity Owner { get; set; }

        public void MapToModel()
        {
            MapTo(Owner);
        }
    }
}
