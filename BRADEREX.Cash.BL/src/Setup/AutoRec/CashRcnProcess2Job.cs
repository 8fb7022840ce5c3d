using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
    /// <summary>
    /// Задание для модуля автоматической сверки
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("RcnProcess2Job", typeof(SR))]
    [ClassId("EFFCF897-D2EF-4245-A121-F711EF575495")]
    [EntityCategory(typeof(SetupRecCategoryCash))]
    public class CashRcnProcess2Job : RcnProcess2JobBase<CashRcnProcessParams>
    {
    }
}
