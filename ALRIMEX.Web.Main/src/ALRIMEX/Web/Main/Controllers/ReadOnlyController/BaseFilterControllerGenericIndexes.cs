namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	/// <summary>
	/// Positions of the generic type arguments of the filter controller. They must match the order
	/// of its type parameters, which is entity, id, filter parameters, then filter model.
	/// </summary>
	public static class BaseFilterControllerGenericIndexes
	{
		/// <summary>Индекс типа сущности</summary>
		public const int Entity = 0;

		/// <summary>Индекс типа индекса</summary>
		public const int EntityId = 1;

		/// <summary>Индекс типа настроек гриды</summary>
		public const int FilterParameters = 2;

		/// <summary>Индекс типа модели гриды</summary>
		public const int FilterModel = 3;
	}
}
