/*
 * Handles a rejected row from a counterparty import by linking the reject's ImportReject2SBy
 * extender to the counterparty itself. The link is set only when the dirty-state check finds no
 * pending changes in the counterparty's collections, the states of their elements or its deep
 * components.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL.Helpers
{
  public class CounterPartyImportRejectSByHelper : ImportRejectHelperBase<CounterParty>
  {
    public override void ProcessReject(EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity, ImportContext context)
    {
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }
      ImportReject2SBy reject2SBy = (reject != null ? reject.Extenders[typeof(ImportReject2SBy)] : null) as ImportReject2SBy;
      if (reject2SBy != null)
      {
        // Only a wrapper with an int key matches this cast; any other wrapper type makes the
        // method leave the reject unchanged.
        var cp = entity as EntityWithExtenders<CounterParty, int>;
        if (cp != null)
        {
          // Reset before the check, so a dirty counterparty always ends with no link.
          reject2SBy.CounterParty = null;
          if (!EntityDirtyStateHelper.IsDirtyEntity(IocContainer.Get<ISessionHelper>(), cp.Entity, DirtyAnalysisMode.Collections | DirtyAnalysisMode.ColElementsState | DirtyAnalysisMode.CmpDeep))
          {
            reject2SBy.CounterParty = cp.Entity;
          }
        }
      }
    }
  }
}
