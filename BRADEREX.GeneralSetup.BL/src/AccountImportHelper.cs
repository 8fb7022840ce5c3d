#region using

using System;
using System.Linq;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tech.BL.ExportImport;
using static MiroLin.Tech.BL.ExportImport.EngineConfigurator;
using MiroLin.Tools;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Contains potential actions before and after import for Account entity
    /// IsDefault must return true if this class will be used for import
    /// </summary>
    public class AccountImportHelper : ImportHelperBase<Account>
    {
        public override void AfterEntityImport(StructImportMetadataContainer importContainer, StructImportContext importContext)
        {
            // Runs only for entities that were actually imported; skipped or failed rows are left
            // alone.
            if(importContainer != null && importContainer.ImportResult == StructImportResult.Imported)
            {
                var account = importContainer.ImportedEntityWithExtenders.MasterEntity as Account;
                if (account != null)
                {
                    // Identifiers that share the same Main value get one new group id. For
                    // example, three identifiers with Main true, true, false get two distinct
                    // Guids.
                    account.Identifiers.GroupBy(i => i.Main).ForEach(ig =>
                    {
                        var groupId = Guid.NewGuid();
                        ig.ForEach(ii => ii.IdentifierGroup = groupId);
                    });
                }
            }    
        }

        public override bool IsDefault
        {
            // Returning true makes this helper the one used for Account imports.
            get { return true; }
        }
    }
}
