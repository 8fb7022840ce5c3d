/*
 * Supplies the treasury ledger grid with its endpoint links by overriding each URL getter of
 * BaseSimpleGridLedgerModel with a link built by ControllerTools from a lambda that calls a
 * controller action.
 */
using MiroLin.Web.Controllers.Tools;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Models.SimpleGrid;
namespace RALRENEX.Web.Models.Portlets;
public class DiTreasuryLedgerModel : BaseSimpleGridLedgerModel
{
    /// <summary>
    /// The quick-filter reload, filter list, reload, items and filter description links all go to
    /// DiTreasuryController, while structure and filter editing go to their own controllers below.
    /// </summary>
    public override string GetReloadQFUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryController>(c => c._ReloadQF(null, null), null);
    }
    public override string GetReloadFiltersUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryController>(c => c.UpdateFiltersList(0L), null);
    }
    public override string GetReloadUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryController>(c => c._Reload(null, null, null, 0, 0), null);
    }
    public override string GetItemsUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryController>(c => c._Items(null, null, null, 0, 0), null);
    }
    public override string GetFilterDescriptionUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryController>(c => c.GetFilterDescription(null, null), null);
    }
    /// <summary>
    /// The edit links call actions whose first argument is a long, while the create links below
    /// call actions with a single argument.
    /// </summary>
    public override string GetEditStructureUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryStructureController>(c => c.Edit(0L, null), null);
    }
    public override string GetCreateStructureUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryStructureController>(c => c.Create(null), null);
    }
    /// <summary>
    /// Filter editing and creation follow the same pattern as the structure pair above, but go to
    /// DiTreasuryFilterController.
    /// </summary>
    public override string GetEditFilterUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryFilterController>(c => c.Edit(0L, null), null);
    }
    public override string GetCreateFilterUrl()
    {
        return ControllerTools.GetControllerActionLink<DiTreasuryFilterController>(c => c.Create(null), null);
    }
}
