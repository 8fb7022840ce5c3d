using System;
using MiroLin.BL;

namespace MiroLin.Web.Controllers.Tools
{
	/// <summary>
	/// Класс ControllerToolsHelper.
	/// </summary>
	public class ControllerToolsHelper : IEntityLinksHelper
	{
	    #region Методы

		/// <summary>
		/// Получить ссылку на карточку редактирования объекта по его типу.
		/// </summary>
		/// <param name="entityType">Тип объекта.</param>
		/// <returns>Ссылка.</returns>
		public string GetDetailLink(Type entityType)
		{
		    if (entityType == null)
		    {
		        throw new ArgumentNullException("entityType");
		    }
		    // The entity's full type name is used as the link key, with no URL prefix and the
		    // default action.
		    return ControllerTools.GetDetailTaskLink(entityType.FullName, null, null);
		}

		/// <summary>
		/// Возвращает ссылку для сущности.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности</param>
		/// <param name="urlPrefix">Url префикс для редиректа на страницу. Например relative. null если не нужно</param>
		/// <param name="actionName">Действие контроллера, на страницу которого требуется перейти по ссылке. null - если действие для ссылки по умолчанию.</param>
		/// <returns>Путь сущности относительно корня приложения</returns>
		public string GetLink(string entityTypeName, string urlPrefix, string actionName)
		{
			return ControllerTools.GetLink(entityTypeName, urlPrefix, actionName);
		}

	    /// <summary>
	    /// Возвращает путь таска списка объекта в приложении.
	    /// </summary>
	    /// <param name="entityTypeName">Имя типа сущности</param>
	    /// <param name="urlPrefix">Url префикс для редиректа на страницу</param>
	    /// <returns>Путь сущности относительно корня приложения</returns>
	    public string GetListTaskLink(string entityTypeName, string urlPrefix)
	    {
	        // The third argument is always null here, so callers cannot pass a value through this
	        // method.
	        return ControllerTools.GetListTaskLink(entityTypeName, urlPrefix, null);
	    }

		#endregion
	}
}
