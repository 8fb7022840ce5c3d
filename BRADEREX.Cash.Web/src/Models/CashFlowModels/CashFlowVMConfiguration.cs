using BRADEREX.Cash.BL.Data;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.Users;

using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Validation;
using MiroLin.Web.ViewModelConfiguration;
using System.Linq.Expressions;
using System.Web.Mvc;



namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    public class CashFlowVMConfiguration : EntityConfiguration<CashFlowVM> {
        public CashFlowVMConfiguration() {
            Define(e=>e.AppliedRate).SetExcludeFromBatchUpdate();
        }
    }
}
