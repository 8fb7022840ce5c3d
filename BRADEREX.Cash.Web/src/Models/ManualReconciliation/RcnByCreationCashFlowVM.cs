/*
 * A view model over RcnByCreationCashFlowExtended that carries its own flags. Initialize copies an
 * entity into this instance with the global AutoMapper mapper, through the ex-to-vm map in
 * CashFlowMapper. MapToModel copies the values back into Owner. Owner has to be set before
 * MapToModel is called.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("CashFlow", typeof(SR))]
    [ClassId("373d5aba-b340-468e-87db-4ea1aa71730f")]
    public class RcnByCreationCashFlowVM : RcnByCreationCashFlowExtended, IViewModel<RcnByCreationCashFlowExtended>
    {
        /// <summary>
        /// Both flags start as true on every new instance.
        /// </summary>
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;


        #region IViewModel

        /// <summary>
        /// The direct cast throws InvalidCastException when the entity is not an
        /// RcnByCreationCashFlowExtended.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            var Entity = (RcnByCreationCashFlowExtended)entity;
            mapper.Map<RcnByCreationCashFlowExtended, RcnByCreationCashFlowVM>(Entity, this);
        }

        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        public void MapToModel()
        {
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            // The as cast gives null if Owner is unset or of another type, and then no existing
            // entity receives the mapped values.
            var Entity = Owner as RcnByCreationCashFlowExtended;
            mapper.Map<RcnByCreationCashFlowVM, RcnByCreationCashFlowExtended>(this, Entity);
        }

        #endregion
    }
}
