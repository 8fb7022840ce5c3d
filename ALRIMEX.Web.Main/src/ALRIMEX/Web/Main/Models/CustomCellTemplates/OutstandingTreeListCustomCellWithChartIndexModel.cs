namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>
    /// Табличная модель дерева-списка с ячейками просрочки и диаграммами
    /// </summary>
    public abstract class OutstandingTreeListCustomCellWithChartIndexModel<TModel, TDto >
            : BaseCustomTreeListCellWithChartIndexModel<CustomOutstandingTreeListCell<TModel, TDto>, TModel, TDto>
            where TModel : class
    {
        
    }
}
