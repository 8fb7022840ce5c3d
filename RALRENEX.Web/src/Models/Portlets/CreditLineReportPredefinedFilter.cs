/*
 * Fills the credit line report's predefined filter. The base class fills its share first, and then
 * this method sets the filter code, takes the report date from the base's current date, keeps the
 * grid rather than the chart, limits categories to Investment and Financing, and selects all
 * subcategories.
 */
using System;
using System.Collections.Generic;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.Web.Models.Portlets {
   [FilterApplicability(Id = "1")]
   public class CreditLineReportPredefinedFilter
      : DiPortletsPredefinedFilterBase<CreditLineReportFilter, DiCreditLineRights> {
      public CreditLineReportPredefinedFilter( string entityPathSuffix )
         : base( entityPathSuffix ) {
      }

      protected override void FillFilter( CreditLineReportFilter parametersFilter ) {
         // A null filter throws before the base is called, so nothing is filled.
         if( parametersFilter == null ) {
            throw new ArgumentNullException( "parametersFilter" );
         }

         base.FillFilter( parametersFilter );
         parametersFilter.Code = "Credit Base grid";
         parametersFilter.ATDate = _currentDate;
         parametersFilter.SwitchToChart = false;
         parametersFilter.Categories = new HashSet<DITransactionCategory> { DITransactionCategory.Investment, DITransactionCategory.Financing };
         // All subcategories, as the filter model's defaults. A subcategory missing from this set
         // is left out of the report.
         parametersFilter.SubCategories = GetAllValuesFromEnum<DITransactionSubCategory>();
      }
   }
}
