/*
 * Declares a menu node with a code, localized name, action and parent, plus constants for
 * dashboard action submenu codes and a macro.
 */
namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
	public interface IMenuEntry
	{
		/// <summary> Read-only Parent menu entry </summary>
		IMenuEntry ParentMenu { get; }

		string GetCode();

		/// <summary>
		/// ParentMenu has no setter, so the parent changes only through this method.
		/// </summary>
		IMenuEntry SetParent(IMenuEntry parent);
		string GetLocalizedName();
		BasicActionMetaData GetAction();
	}

	public static class SubMenuConsts
	{
		public const string DBRD_ACTIONS = "actions";
		public const string DBRD_ACTIONS_CREATE = "create";
		public const string DBRD_ACTIONS_EDIT = "edit";
		public const string DBRD_ACTIONS_COPYEDIT = "copyedit";
		public const string DBRD_ACTIONS_DELETE = "delete";

		public const string PARAM_CURRENT_MODULE_ENTITIES = "%current_module_entities%";
	}
}
