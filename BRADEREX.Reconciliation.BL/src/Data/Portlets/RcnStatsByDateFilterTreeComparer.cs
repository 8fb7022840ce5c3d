/*
 * Tree comparer for RcnStatsByDateFilter, with all comparison logic inherited from its generic
 * base.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RcnStatsByDateFilterTreeComparer
        : BaseEntityFilterParametersTreeComparer<RcnStatsByDateFilter>
    {
    }
}
