namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	/// <summary>
	/// The grid controller's argument order differs from the filter controller's: the grid model is
	/// at index 2 and rights at 3. Keep the two tables separate.
	/// </summary>
	public static class BaseGridControllerGenericIndexes
	{
		/// <summary>Индекс типа сущности</summary>
		public const int Entity = 0;

		/// <summary>Индекс типа индекса</summary>
		public const int EntityId = 1;

		/// <summary>Индекс типа модели гриды</summary>
		public const int GridModel = 2;

		/// <summary>Индекс типа прав</summary>
		public const int Rights = 3;
	}
}
