/*
 * Binds the chart tree-list index model to credit-line cells for a model and DTO, adding nothing.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public abstract class BaseCreditLineTreeListCellIndexModel<TModel, TDto> : BaseCustomTreeListCellWithChartIndexModel<CustomCreditLineTreeListCell<TModel, TDto>, TModel, TDto>
        where TModel : class
    {

    }
}
