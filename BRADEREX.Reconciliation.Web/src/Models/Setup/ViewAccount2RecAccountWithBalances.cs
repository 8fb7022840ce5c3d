/*
 * Defines a predefined Account2Rec view, tagged with applicability id "6" and named from a
 * resource string. It shows the owner code and account code, then four calculated balance columns:
 * current, theoretical, GL current and GL theoretical. Each balance column has a total.
 */
using System;

using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
  [ ViewApplicabilityAttribute ( Id = "6") ]
  public class ViewAccount2RecAccountWithBalances
  : BasePredefinedView<Account2Rec, EntityViewParameters>
  {
    public ViewAccount2RecAccountWithBalances ( string entityPathSuffix ) : base ( entityPathSuffix ) { }

    protected override string Code { get { return SR.RecAccountWithBalances; } }

    /// <summary>
    /// This type is the one that FillView below casts its config argument to.
    /// </summary>
    protected override Type CalcFieldsConfigType { get { return typeof ( Account2RecCalcFieldConfig ); } }

    protected override void FillView ( EntityViewParameters parametersView , ICalcFieldsConfig calcFieldsConfig )
    {
      if ( parametersView == null )
        throw new ArgumentNullException ( nameof ( parametersView ) );

      // The as cast yields null when the config passed in is not an Account2RecCalcFieldConfig.
      // The result goes straight to the four AddCalcColumn calls.
      var calcFieldsConfig0 = calcFieldsConfig as Account2RecCalcFieldConfig;

      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.AccOwner.Code );
      parametersView.AddColumn<Account2Rec , long> ( entity => entity.Master.Code );
      parametersView.AddCalcColumn ( calcFieldsConfig0 , t => t.CurrentBalance ).WithTotal();
      parametersView.AddCalcColumn ( calcFieldsConfig0 , t => t.TheoreticalBalance ).WithTotal();
      parametersView.AddCalcColumn ( calcFieldsConfig0 , t => t.GLCurrentBalance ).WithTotal();
      parametersView.AddCalcColumn ( calcFieldsConfig0 , t => t.GLTheoreticalBalance ).WithTotal();
    }
  }
}
