using System.Linq.Expressions;
using System.Web;
using BRADEREX.Cash.BL.Data;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.Users;





namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    public class CashFlowVMIntercoEditability : CashFlowIntercoEditability<CashFlowVM> {

    }
}
