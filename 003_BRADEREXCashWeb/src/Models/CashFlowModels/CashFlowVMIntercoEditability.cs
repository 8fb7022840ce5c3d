using System.Linq.Expressions;
using System.Web;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Properties;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Identification;
using MiroLin.BL.Mapping;
using MiroLin.BL.PosDetection;
using MiroLin.BL.System;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.DataIsolation;
using MiroLin.Tech.BL.DTO;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.Tools;


using BRADEREX.Cash.BL.SLICore;



namespace BRADEREX.Cash.Web.Models.CashFlowModels {
    public class CashFlowVMIntercoEditability : CashFlowIntercoEditability<CashFlowVM> {

    }
}
