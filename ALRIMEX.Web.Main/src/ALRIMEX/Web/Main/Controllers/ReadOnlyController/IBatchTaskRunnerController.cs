namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System.Web.Mvc;
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

	public interface IBatchTaskRunnerController
	{
		/// <summary>
		/// Запустить фоновую задачу, требующую определенных входных данных
		/// </summary>
		/// <param name="handlerType">
		/// Тип фоновой задачи
		/// </param>
		/// <param name="taskParamsJson">
		/// Входные данные задачи в виде json
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult RunBatchTaskWithParams(string handlerType, string taskParamsJson = null);

	}
}
