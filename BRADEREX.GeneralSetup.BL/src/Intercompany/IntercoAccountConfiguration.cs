/*
 * Configures IntercoAccount during Initialize so that its Code property is excluded from batch
 * updates.
 */
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{
  /// <exclude/>
  public class IntercoAccountConfiguration : MiroLin.BL.EntityConfiguration.EntityConfiguration<IntercoAccount>
    {
        protected override void Initialize()
        {
        
            Define(c => c.Code).SetExcludeFromBatchUpdate();
    }
  }
}
