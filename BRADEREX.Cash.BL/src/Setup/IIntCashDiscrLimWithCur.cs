/*
 * Extends IDiscrepancyLimitInternal with a settable Currency, DiscrCurrency.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup;

public interface IIntCashDiscrLimWithCur : IDiscrepancyLimitInternal
{
    Currency DiscrCurrency { get; set; }
}
