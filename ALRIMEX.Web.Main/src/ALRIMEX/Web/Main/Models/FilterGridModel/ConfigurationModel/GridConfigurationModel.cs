namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel
{
    /// <summary>The filter and layout a grid was configured with, sent to the page with the grid.</summary>
    public class GridConfigurationModel
    {
        public GridFilterModel FilterModel { get; set; }

        public GridLayoutModel LayoutModel { get; set; }
    }
}
