namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>
    /// Табличная модель, строк с суммирующими полями рекурсивного типа
    /// </summary>
    public abstract class BaseCustomRecSummaryTreeListCellIndexModel<TModel, TDto> : BaseCustomTreeListCellIndexModel<CustomRecSummaryTreeListCell<TModel, TDto>, TModel, TDto> where TModel : class
    {
    }
}
