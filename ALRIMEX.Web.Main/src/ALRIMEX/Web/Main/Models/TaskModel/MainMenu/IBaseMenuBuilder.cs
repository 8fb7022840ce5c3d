namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
	public interface IBaseMenuBuilder
	{
		/// <summary> Menu structure root </summary>
		MenuRoot MenuRoot { get; }
		/// <summary>
		/// Replaces macro placeholders in menu filters with actual values.
		/// </summary>
		void ReplaceFiltersMacrosValue();
	}
}
