/*
 * Holds the data for the credit line report portlet. It passes rows, columns, paging and the
 * portlet name to the custom-cell grid base, and adds a date, a view type and a chart switch; the
 * switch picks which partial view renders the model.
 */
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Portlets {

   public class CreditLinesTreeListWithCustomCellsModel : GridWithCustomCellsModel {

      public CreditLinesTreeListWithCustomCellsModel( string entityPathSuffix, BaseModelContext modelContext
         , object[] data, IEnumerable<CustomCell> columns, string portletName, int total
         , int pageSize, int pageNumber )
         : base( entityPathSuffix, modelContext, data, columns, portletName, total, pageSize, pageNumber ) {
      }

      public bool UseChart {
         get;
         set;
      }

      public string Atdate {
         get;
         set;
      }

      public string ViewType {
         get;
         set;
      }

      /// <summary>
      /// True renders the chart view; false, the default, renders the tree list.
      /// </summary>
      public override string ViewName {
         get {
            if( UseChart ) {
               return "_CreditLineReportChartWithCustomCell";
            }

            return "_CreditLineReportTreeListWithCustomCell";
         }
      }
   }
}
