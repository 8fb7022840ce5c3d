/*
 * Declares the access rights for the balance sheet notes portlet, named in the rights tree by a
 * localized string. It also declares the repository for saved filters and the functional right
 * that binds the filter, its long key, the repository and the rights.
 */
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    [ClassId("091F771C-72E4-4F02-891E-564F7EE52ABC")]
    public class BalanceSheetNotesRights : BasePortletRights<BalanceSheetNotesFilter>
    {
        public override string NodeName => SR.BalanceSheetNotesFilter;
    }
    
    public class BalanceSheetNotesFilterRepository : EntityProjectionSettingsRepository<BalanceSheetNotesFilter>
    {
    }
    
    public class BalanceSheetNotesFilterRightDef : RepositoryFunctionalRightDef<BalanceSheetNotesFilter, Int64, BalanceSheetNotesFilterRepository, BalanceSheetNotesRights>
    {
    }
}
