/*
 * A coded discrepancy limit whose Amount is read as a percentage when IsPercentage is true.
 */
using MiroLin.BL;
using System;

namespace MiroLin.Tech.BL.RecEngine
{
    public interface IDiscrepancyLimitBase
    {
        string Code { get; set; }
        String Description { get; set; }
        decimal Amount { get; set; }
        bool IsPercentage { get; set; }
    }
}
