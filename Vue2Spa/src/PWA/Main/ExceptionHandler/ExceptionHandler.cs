using System;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace PWA.Main.ExceptionHandler {
	public class ExceptionHandler {
		private readonly RequestDelegate _next;
		/// <summary>
		/// Gives the later of the two scheme positions, or -1 when neither occurs.
		/// </summary>
		private readonly Func<string, int> _getStartIndex = msg => Math.Max(msg.IndexOf("http://", StringComparison.Ordinal), msg.IndexOf("https://", StringComparison.Ordinal));

		public ExceptionHandler(RequestDelegate next) {
			_next = next;
		}

		public async Task InvokeAsync(HttpContext httpContext) {
			try {
				await _next(httpContext);
			}
			catch (Exception ex) {
				await HandleExceptionAsync(httpContext, ex);
			}
		}
		private Task HandleExceptionAsync(HttpContext context, Exception exception) {
			context.Response.ContentType = "application/json";
			context.Response.StatusCode = StatusCodes.Status500InternalServerError;
			return context.Response.WriteAsync(ProcessException(exception));
		}
		private string ProcessException(Exception ex) {
			var rootEx = ex;
			var message = new StringBuilder();
			message.AppendLine(ProcessMessage(rootEx.Message));
			while (rootEx.InnerException != null) {
				rootEx = rootEx.InnerException;
				message.AppendLine(ProcessMessage(rootEx.Message));
			}
			return message.ToString();
		}
		private string ProcessMessage(string message = "") {
			int urlStart;
			while ((urlStart = _getStartIndex(message)) >= 0) {
				var length = message.IndexOf(@" ", urlStart, StringComparison.Ordinal);
				length = length == -1 ? message.Length - urlStart : length - urlStart;
				var errorUri = message.Substring(urlStart, length);
				message = message.Replace(errorUri, string.Empty);
			}
			return message;
		}
	}
}
