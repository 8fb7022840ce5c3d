namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	/// <summary>A cell template for the rows of TModel: the container holds one per template code and model.</summary>
	public interface ICustomCellTemplate<TModel> : ICustomCellTemplate where TModel : class
	{
	}
}
