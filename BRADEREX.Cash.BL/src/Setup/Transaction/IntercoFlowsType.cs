/*
 * Selects company, counterparty or both, with resource-backed display names.
 */
using BRADEREX.Cash.BL.Data;
using NHibernate.Envers;
using NHibernate.Mapping;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
    /// <summary>
    /// Implicit values 0, 1 and 2 with no Flags attribute, so Both is its own value rather than a
    /// combination, and Company is the default.
    /// </summary>
    public enum IntercoFlowsType : byte
    {
        [Display(Name = "Company", ResourceType = typeof(SR))]
        Company,
        [Display(Name = "Counterparty", ResourceType = typeof(SR))]
        Counterparty,
        [Display(Name = "Both", ResourceType = typeof(SR))]
        Both
    }
}
