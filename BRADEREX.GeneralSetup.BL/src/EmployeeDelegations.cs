/*
 * A versioned, persistent record that one employee hands work to another from a start date, with
 * an optional end date, a description and notes.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// ExcludeFromBatchUpdate is also added by EmployeeDelegationsConfiguration.
    /// </summary>
    [EntityCategory(typeof(CompayDataCategoryStp)), ExcludeFromBatchUpdate]
    [DisplayResource(typeof (SR)), DisplayEntityName("EmployeeDelegations", typeof (SR)), ClassId("85705889-C9AD-4EA7-839A-E53B1854B061")]
    public class EmployeeDelegations : EntityVersioned<long>
    {
        public virtual Employee Delegator { get; set; }
        public virtual Employee Delegatee { get; set; }
        public virtual DateTime StartDate { get; set; }
        /// <summary>
        /// A null end date means the delegation has no end, so EmployeeHelper counts it as active
        /// and the validator skips its end-date checks.
        /// </summary>
        public virtual DateTime? EndDate { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
    }
}
