using System;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{
  /// <summary>
  /// Interco account, Deactivation
  /// </summary>
  public class IntercoAccountDeactivationModel : BaseDeativationModel<IntercoAccount, System.Int64>
  {
  }
}
