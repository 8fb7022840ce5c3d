/*
 * View model for a banking batch that inherits the entity itself and adds view state plus the Trns
 * rows. Initialize copies an entity into this instance through the shared mapper. MapToModel
 * writes the instance back into Owner, so Owner must be set before MapToModel is called.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using System.Collections.Generic;
using MiroLin.Tools;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data.Payment;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.Payment
{
    [DisplayEntityName("BankingBatch", typeof(SR))]
    public class BankingBatchVM : BankingBatch, IViewModel<BankingBatch>
    {
        public bool Default { get; set; }

        public IEntity Owner { get; set; }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }
        
        public ISet<TreasuryTransferVM> Trns { get; set; }
              
        public void Initialize(IEntity entity)
        {
            // An entity that is not a BankingBatch becomes null through the as cast.
            ViewModelHelper.Mapper.Map<BankingBatch, BankingBatchVM>(entity as BankingBatch, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, (this as IViewModel).Owner as BankingBatch);
        }
    }
}
