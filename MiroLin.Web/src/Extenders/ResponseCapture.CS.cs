/*
 * Redirects an HttpResponseBase's Output to an in-memory StringWriter from construction until
 * Dispose, which puts back the original writer; ToString returns the text written so far.
 */
using System;
using System.IO;
using System.Web;

namespace MiroLin.Web.Extenders
{
	public sealed class ResponseCapture : IDisposable
	{
		private readonly HttpResponseBase _response;
		private readonly TextWriter _originalWriter;
		private StringWriter _localWriter;

		public ResponseCapture(HttpResponseBase response)
		{
			_response = response ?? throw new ArgumentNullException(nameof(response));
			_originalWriter = response.Output;
			_localWriter = new StringWriter();
			response.Output = _localWriter;
		}

		public override string ToString()
		{
			_localWriter.Flush();
			return _localWriter.ToString();
		}

		public void Dispose()
		{
			// Repeated Dispose calls do nothing once the writer is nulled. ToString relies on the
			// writer, so it must be called before Dispose.
			if (_localWriter == null)
				return;
			_localWriter.Dispose();
			_localWriter = null;
			_response.Output = _originalWriter;
		}
	}
}
