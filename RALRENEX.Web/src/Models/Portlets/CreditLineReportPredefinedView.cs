/*
 * Defines the predefined view for the credit line report. Its code is the fixed string "Credit
 * Simple Grid", and FillView writes that code and eight named columns into the structure it is
 * given.
 */
using System;
using System.Collections.Generic;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Schedule;

namespace RALRENEX.Web.Models.Portlets {
   [ViewApplicability( Id = "1" )]
   public class CreditLineReportPredefinedView : BasePredefinedView<PaymentScheduleBase, CreditLineReportStructure> {
      public CreditLineReportPredefinedView( string entityPathSuffix )
         : base( entityPathSuffix ) {
      }

      protected override string Code {
         get {
            return "Credit Simple Grid";
         }
      }

      protected override void FillView( CreditLineReportStructure parametersView, ICalcFieldsConfig calcFieldsConfig ) {
         // A null structure throws before any value is written.
         if( parametersView == null ) {
            throw new ArgumentNullException( "parametersView" );
         }

         parametersView.Code = Code;
         // Columns get positions 1 to 8 in the order listed. The first uses i as it is, and each
         // later one pre-increments it, because the initializer evaluates its entries left to
         // right.
         int i = 1;
         parametersView.Columns = new HashSet<EntityUnboundStructureField> {
				EntityUnboundStructureField.Create(i, "Credit Line Code"),
				EntityUnboundStructureField.Create(++i, "Credit Line Description"),
				EntityUnboundStructureField.Create(++i, "Validity Period from"),
				EntityUnboundStructureField.Create(++i, "Validity Period to"),
				EntityUnboundStructureField.Create(++i, "Currency"),
				EntityUnboundStructureField.Create(++i, "Authorization"),
				EntityUnboundStructureField.Create(++i, "Use"),
				EntityUnboundStructureField.Create(++i, "Available")
			};
      }
   }
}
