/*
 * Defines a predefined Account2Rec view, tagged with applicability id "7", that shows the account
 * code and two summed statement-line amount columns. The first column sums only reconciled amounts
 * and the second sums all amounts. The description column carries a PERCENTAGE expression over
 * those two paths, returning a decimal.
 */
using System;

using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
  [ ViewApplicabilityAttribute ( Id = "7") ]
  public class ViewAccount2RecReconciledPercentage
  : BasePredefinedView<Account2Rec, EntityViewParameters>
  {
    public ViewAccount2RecReconciledPercentage ( string entityPathSuffix ) : base ( entityPathSuffix ) { }

    /// <summary>
    /// Unlike the balances view, the view name here is a literal string, not a resource.
    /// </summary>
    protected override string Code { get { return "% of reconciled"; } }

    protected override Type CalcFieldsConfigType { get { return typeof ( Account2RecCalcFieldConfig ); } }

    protected override void FillView ( EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig )
    {
      if ( parametersView == null )
        throw new ArgumentNullException ( nameof ( parametersView ) );

      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Code );

      // The filter id is read as a string from the FilterApplicabilityAttribute on
      // FilterBnkStatementReconciled. It becomes an integer through int.Parse below, which throws
      // if the id is not numeric.
      var bnkStatementReconciledFilterAttrib = typeof(FilterBnkStatementReconciled).GetAttribute<FilterApplicabilityAttribute>().Id;

      // The two paths have the same leading and trailing segments and differ only in the middle
      // field, Amount versus TrnAmount.
      var bnkStmntLine2AccReconciledAmount = new PropertyPathInfo("a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#Amount#Account");
      var bnkStmntLine2AccAmount = new PropertyPathInfo("a98bea42-ae3f-44c7-95bb-e2fa8b834c4b#TrnAmount#Account");

      // Only the Reconciled column carries the reconciled-statement filter id, so it sums just
      // reconciled amounts, while Total has no filter and sums every amount.
      parametersView.AddColumn(bnkStmntLine2AccReconciledAmount, "Reconciled" , AggregateFunction.Sum, false, false, false ).AggregateFilterId = int.Parse ( bnkStatementReconciledFilterAttrib );
      parametersView.AddColumn(bnkStmntLine2AccAmount, "Total", AggregateFunction.Sum, false, false, false);

      // percentage calculation
      var master = parametersView.AddColumn<Account2Rec, long> ( entity => entity.Master.Description );
      // The expression arguments are the same two path objects cast to string, reconciled first
      // and total second. Changing either column path therefore means changing the matching
      // argument here as well.
      master.AddColumnFormatFunction ( new ColumnFunctionDTO {
        ColumnFunction = ColumnFunction.Expression ,
        Expression = "PERCENTAGE({1}, {2})" ,
        ReturnType = ColumnFunctionReturnType.Decimal ,
        Arguments = new[]
        {
          new FieldExpressionArgument { IsField = true , Value = (string) bnkStmntLine2AccReconciledAmount } ,
          new FieldExpressionArgument { IsField = true , Value = (string) bnkStmntLine2AccAmount } ,
        }
      });
    }
  }
}
