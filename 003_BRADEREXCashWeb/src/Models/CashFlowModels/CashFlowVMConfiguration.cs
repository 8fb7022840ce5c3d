using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.SLICore;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.Users;

using MiroLin.Tech.BL.DataIsolation;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.Web.ViewModelConfigurations;
using MiroLin.Tech.BL.Audit;
using BRADEREX.Cash.BL.CashEntities;
using BRADEREX.Cash.BL.LegalEntities;
using MiroLin.Tech.BL.CurrencyManagement;
using BRADEREX.Cash.BL.Data.Security;
using MiroLin.BL.Validation;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.BL.Web;
using BRADEREX.Cash.BL.SL;
using BRADEREX.Cash.BL.FXR;
using System.Linq.Expressions;
using System.Web.Mvc;



namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    public class CashFlowVMConfiguration : EntityConfiguration<CashFlowVM> {
        public CashFlowVMConfiguration() {
            Define(e=>e.AppliedRate).SetExcludeFromBatchUpdate();
        }
    }
}
