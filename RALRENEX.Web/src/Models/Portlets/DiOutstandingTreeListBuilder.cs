/*
 * Tells the tree list base which DTO members feed each DiOutstandingModel column, as a dictionary
 * from a model property expression to an array of DTO property expressions. Each entry here pairs
 * a model property with the DTO property of the same name, one to one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using RALRENEX.BL.Data.Portlets.Outstanding;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace RALRENEX.Web.Models.Portlets
{
        /// <summary>
        /// The two generic arguments fix the row model and the DTO that the expressions in
        /// InitDependencyMap are written against.
        /// </summary>
        public class DiOutstandingTreeListBuilder : OutstandingTreeListCustomCellWithChartIndexModel<DiOutstandingModel, DiOutstandingDto>
        {
            /// <summary>
            /// Инициализация связей модели таблицы и ее источника данных
            /// </summary>
            protected override Dictionary<System.Linq.Expressions.Expression<Func<DiOutstandingModel, object>>, System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[]> InitDependencyMap()
            {
                // Keys are compared by reference because expression trees do not override Equals,
                // so listing the same property twice would not throw; each column has to appear
                // once by hand.
                var result = new Dictionary<System.Linq.Expressions.Expression<Func<DiOutstandingModel, object>>, System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[]>();
                // The value is an array so a column could depend on several DTO members; every
                // entry here uses exactly one.
                result.Add(t => t.Id, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.Id });
                 result.Add(t => t.ParentId, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.ParentId });
          result.Add(t => t.Name, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.Name });
          result.Add(t => t.CompanyCode, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.CompanyCode });
          result.Add(t => t.ConterPartyCode, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.ConterPartyCode });
          result.Add(t => t.IntermediaryCode, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.IntermediaryCode });
          result.Add(t => t.PortfolioCode, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.PortfolioCode });
          result.Add(t => t.FolderCode, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.FolderCode });
          result.Add(t => t.Code, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.Code });
          result.Add(t => t.StartDate, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.StartDate });
          result.Add(t => t.FinalDate, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.FinalDate });
          // Value-type properties such as Id, RatePerc or AmountPerc are boxed to object by the
          // lambda, so their expression body is a Convert node around the member access rather
          // than a bare member access.
          result.Add(t => t.RatePerc, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.RatePerc });
          result.Add(t => t.InterestToPay, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.InterestToPay });
          result.Add(t => t.OutstandingAt, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.OutstandingAt });
          result.Add(t => t.TrxCurrency, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.TrxCurrency });
          result.Add(t => t.AmountPerc, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.AmountPerc });
          result.Add(t => t.ReportCcy, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.ReportCcy });
          result.Add(t => t.TrnAmount, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.TrnAmount });
          // AverageRate is the last entry, so TrxNumber, DecimalNumbers and RateType columns get
          // no DTO dependency from this map.
          result.Add(t => t.AverageRate, new System.Linq.Expressions.Expression<Func<DiOutstandingDto, object>>[] { t => t.AverageRate });
                // A new dictionary is built and returned on every call, so callers never share one
                // instance.
                return result;

            }
        }
}
