/*
 * Handles a rejected row from a counterparty account import by linking the reject's
 * ImportReject2SBy extender to the account's owner. The owner is stored only when the account has
 * one and IsNewEntity returns false for it. Otherwise the link is left empty.
 */
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using System;
using MiroLin.Tech.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL.Helpers
{
    public class CounterPartyAccountImportRejectSByHelper : ImportRejectHelperBase<CounterPartyAccount>
    {
        public override void ProcessReject(EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity,
                                           ImportContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // A null reject gives null here, and so does an extender that is not an
            // ImportReject2SBy; in both cases the method does nothing.
            var reject2Sby = reject?.Extenders[typeof(ImportReject2SBy)] as ImportReject2SBy;

            if (reject2Sby != null)
            {
                var cpAcc = entity as EntityWithExtenders<CounterPartyAccount, long>;
                if (cpAcc != null)
                {
                    // Cleared first so that a value already on the reject does not remain when the
                    // owner is null or new.
                    reject2Sby.CounterParty = null;
                    // A null Entity also stops here through the null-conditional, so the link
                    // stays null.
                    if (cpAcc.Entity?.AccOwner != null && !cpAcc.Entity.AccOwner.IsNewEntity())
                    {
                        reject2Sby.CounterParty = cpAcc.Entity.AccOwner;
                    }
                }
            }
        }
    }
}
