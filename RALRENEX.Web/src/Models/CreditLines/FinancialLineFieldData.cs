using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using RALRENEX.BL.Setup;

namespace RALRENEX.Web.Models.CreditLines
{
   /// <summary>
   /// FinancialLineFieldData
   /// </summary>
   public class FinancialLineFieldData : ICalcFieldData
   {
      /// <summary>Filtering flag</summary>
      public int Flag { get; set; }

      /// <summary>FinancialLine list</summary>
      public IEnumerable<FinLineAggregateTemplateModel> FinLineSetupById { get; set; }
   }
}
