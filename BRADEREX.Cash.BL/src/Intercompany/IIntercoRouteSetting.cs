/*
 * Declares a route setting that holds its interco link pairs and returns its route as a list of
 * companies.
 */
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Intercompany
{
    public interface IIntercoRouteSetting
    {
        IList<IntercoChartLinkPair> IntercoPairs { get; set; }
        IReadOnlyList<Company> GetRoute();
    }
}
