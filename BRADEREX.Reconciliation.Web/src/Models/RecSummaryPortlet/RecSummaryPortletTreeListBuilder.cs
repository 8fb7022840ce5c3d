/*
 * Declares, for the reconciliation summary tree list, which DTO members each row model member
 * depends on. InitDependencyMap builds a dictionary keyed by model property expressions, each
 * mapped to an array of DTO property expressions. Here each of the 18 model members maps to
 * exactly one DTO member of the same name.
 */
using BRADEREX.Reconciliation.BL.Data.Portlets;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
    public class RecSummaryPortletTreeListBuilder : BaseCustomRecSummaryTreeListCellIndexModel<RecSummaryPortletModel, RecSummaryPortletDto>
    {
        /// <summary>
        /// A new dictionary is built on every call. The value is an array, so a model member could
        /// list several DTO members it draws on, though every entry here lists one.
        /// </summary>
        protected override Dictionary<Expression<Func<RecSummaryPortletModel, object>>, Expression<Func<RecSummaryPortletDto, object>>[]> InitDependencyMap()
        {
            // The keys are expression trees, which compare by reference. Each lambda is therefore
            // a distinct key, and a second entry for the same model member would sit beside the
            // first rather than make Add throw.
            var d = new Dictionary<Expression<Func<RecSummaryPortletModel, object>>, Expression<Func<RecSummaryPortletDto, object>>[]>();

            // Because these lambdas return object, any member of value type appears in its
            // expression body wrapped in a conversion node rather than as a bare member access.
            d.Add(t => t.Id, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.Id });
            d.Add(t => t.ParentId, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.ParentId });
            d.Add(t => t.Name, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.Name });
            d.Add(t => t.Currency, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.Currency });
            d.Add(t => t.TrxDate, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.TrxDate });
            d.Add(t => t.ValDate, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.ValDate });
            d.Add(t => t.Description, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.Description });
            d.Add(t => t.Comments, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.Comments });
            d.Add(t => t.Cheque, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.Cheque });
            d.Add(t => t.IsReconcilied, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.IsReconcilied });
            d.Add(t => t.ReconciliationDate, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.ReconciliationDate });
            d.Add(t => t.DebitAmount, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.DebitAmount });
            d.Add(t => t.CreditAmount, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.CreditAmount });
            d.Add(t => t.DebitBalance, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.DebitBalance });
            d.Add(t => t.CreditBalance, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.CreditBalance });
            d.Add(t => t.TheoreticalCreditBalance, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.TheoreticalCreditBalance });
            d.Add(t => t.TheoreticalDebitBalance, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.TheoreticalDebitBalance });
            // To map a further column, add a pair with the model member as the key and the DTO
            // member or members in the array.
            d.Add(t => t.DecimalNumbers, new Expression<Func<RecSummaryPortletDto, object>>[] { t => t.DecimalNumbers });

            return d;
        }
    }
}
