/*
 * Chart model for intercompany payments that adds nothing to BaseChartModel. Its empty constructor
 * leaves all setup to the base class.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System.Collections.Immutable;
using BRADEREX.Cash.BL;
using SR = BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    public class IntercoPaymentChartModel : BaseChartModel
    {
        public IntercoPaymentChartModel()
        {
        }
    }
}
