/*
 * Defines five predefined filters for bank statements, told apart by the FilterApplicability Ids 1
 * to 5. Each FillFilter rejects a null argument, sets the filter's Code to a localized label and
 * adds one condition on the statement's Results. The first four compare Result.ResTp of the linked
 * RcnBnkGl2Bnk records with one RcnType member each: reconciliation, reconciliation proposition,
 * cancellation and cancellation proposition. The fifth keeps statements whose Results is null.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.Web.Models;

/// <summary>
/// The Id separates this filter from the other four; each class here carries its own value.
/// </summary>
[FilterApplicability(Id = "1")]
public class FilterBnkStatementReconciled : BasePredefinedFilter<BnkStatement, EntityFilterParameters>
{
    public FilterBnkStatementReconciled(string entityPathSuffix) : base(entityPathSuffix)
    { }

    protected override void FillFilter(EntityFilterParameters parametersFilter)
    {
        if (parametersFilter == null)
        {
            throw new ArgumentNullException(nameof(parametersFilter));
        }
        // Code receives the localized label from Web.SR that names this filter.
        parametersFilter.Code = Web.SR.Reconciled;
        // The enum member is cast to int and formatted with "d", so the filter value is its plain
        // decimal digits; a member value of 2 would be sent as "2".
        parametersFilter.AddFilterDetail<BnkStatement, long, RcnBnkGl2Bnk, long>(
            f => f.Results,
            d => d.Result.ResTp,
            FilterOperator.Equal,
            ((int)RcnType.Reconciliation).ToString("d"));
    }
}

[FilterApplicability(Id = "2")]
public class FilterBnkStatementPreReconciled : BasePredefinedFilter<BnkStatement, EntityFilterParameters>
{
    public FilterBnkStatementPreReconciled(string entityPathSuffix) : base(entityPathSuffix)
    { }

    protected override void FillFilter(EntityFilterParameters parametersFilter)
    {
        if (parametersFilter == null)
        {
            throw new ArgumentNullException(nameof(parametersFilter));
        }
        parametersFilter.Code = Web.SR.PreReconciled;
        // This is the same Results-to-ResTp condition as the reconciled filter, with only the
        // RcnType member and the label changed, and the same holds for the next two filters.
        parametersFilter.AddFilterDetail<BnkStatement, long, RcnBnkGl2Bnk, long>(
            f => f.Results,
            d => d.Result.ResTp,
            FilterOperator.Equal,
            ((int)RcnType.ReconProposition).ToString("d"));
    }
}

[FilterApplicability(Id = "3")]
public class FilterBnkStatementCancelled : BasePredefinedFilter<BnkStatement, EntityFilterParameters>
{
    public FilterBnkStatementCancelled(string entityPathSuffix) : base(entityPathSuffix)
    { }

    protected override void FillFilter(EntityFilterParameters parametersFilter)
    {
        if (parametersFilter == null)
        {
            throw new ArgumentNullException(nameof(parametersFilter));
        }
        parametersFilter.Code = Web.SR.Cancelled;
        parametersFilter.AddFilterDetail<BnkStatement, long, RcnBnkGl2Bnk, long>(
            f => f.Results,
            d => d.Result.ResTp,
            FilterOperator.Equal,
            ((int)RcnType.Cancellation).ToString("d"));
    }
}

[FilterApplicability(Id = "4")]
public class FilterBnkStatementCancellProposal : BasePredefinedFilter<BnkStatement, EntityFilterParameters>
{
    public FilterBnkStatementCancellProposal(string entityPathSuffix) : base(entityPathSuffix)
    { }

    protected override void FillFilter(EntityFilterParameters parametersFilter)
    {
        if (parametersFilter == null)
        {
            throw new ArgumentNullException(nameof(parametersFilter));
        }
        parametersFilter.Code = Web.SR.CancellProposal;
        parametersFilter.AddFilterDetail<BnkStatement, long, RcnBnkGl2Bnk, long>(
            f => f.Results,
            d => d.Result.ResTp,
            FilterOperator.Equal,
            ((int)RcnType.CancellProposition).ToString("d"));
    }
}

[FilterApplicability(Id = "5")]
public class FilterBnkStatementNotReconciled : BasePredefinedFilter<BnkStatement, EntityFilterParameters>
{
    public FilterBnkStatementNotReconciled(string entityPathSuffix) : base(entityPathSuffix)
    { }

    protected override void FillFilter(EntityFilterParameters parametersFilter)
    {
        if (parametersFilter == null)
        {
            throw new ArgumentNullException(nameof(parametersFilter));
        }
        parametersFilter.Code = Web.SR.NotReconciled;

        // Unlike the others, this condition tests Results itself with FilterOperator.Null and does
        // not navigate into Result, and the value argument is left as an empty string.
        parametersFilter.AddFilter<BnkStatement, long>(
            f => f.Results,
            FilterOperator.Null,
            "");
    }
}
