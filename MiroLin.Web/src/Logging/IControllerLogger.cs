/*
 * LogActionFilterAttribute gets this logger from IocContainer. It calls StartCountdown before the
 * action, Log with the ActionExecutedContext after the action, and Log with the
 * ResultExecutedContext after the result. The other members take message text.
 */
using System.Web.Mvc;

namespace MiroLin.Web.Logging
{
	public interface IControllerLogger
	{
		string GetLogFilterMessage( string filterName );
		string GetLogViewMessage( string viewName );

		void LogAdditionlData(string dataMessage);
		void LogCreateMessage(string message);
		void LogDeleteMessage(string message);
		void LogFilter(string filterName);
		void LogMessage(string message);
		void LogOpenMessage(string message);
		void LogSaveMessage(string message);
		void LogUpdateMessage(string message);
		void LogView(string viewName);

		void StartCountdown();

		void Log( ActionExecutedContext filterContext );
		void Log( ResultExecutedContext filterContext );
	}
}
