/*
 * Binds the chart tree-list index model to balance-sheet-notes cells for a model and DTO, adding
 * nothing.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public abstract class BaseCustoBalanceSheetNotesTreeListCellIndexModel<TModel, TDto> : BaseCustomTreeListCellWithChartIndexModel<CustomBalanceSheetNotesTreeListCelll<TModel, TDto>, TModel, TDto>
        where TModel : class
    {
    }
}
