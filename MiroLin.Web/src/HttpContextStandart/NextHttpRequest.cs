/*
 * Builds an ASP.NET Core HttpRequest from a System.Web HttpRequest by copying the method, URL
 * parts, headers, body stream, content length and type, HTTPS flag and cookies in the constructor.
 * NextHttpContext creates it and passes itself in as the owning context. All values except Body
 * are read once at construction.
 */
using System;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Microsoft.Extensions.Primitives;

namespace MiroLin.Web.HttpContextStandart
{
	public class NextHttpRequest : HttpRequest
	{
		public NextHttpRequest(System.Web.HttpRequest request, HttpContext context)
		{
			if (request == null)
				throw new ArgumentNullException("request");
			HttpContext = context;
			// Each header name maps to a single StringValues built from NameValueCollection's
			// indexer, which joins repeated values with commas. As a result, "a" and "b" under one
			// name arrive as the single value "a,b".
			_headers = new HeaderDictionary(GetHeadersDict(request.Headers));
			Method = request.HttpMethod;
			Host = HostString.FromUriComponent(request.Url);
			Path = PathString.FromUriComponent(request.Url);
			PathBase = string.Empty;
			QueryString = QueryString.FromUriComponent(request.Url);
			ContentLength = request.ContentLength;
			ContentType = request.ContentType;
			// The System.Web input stream is shared rather than copied, so reading Body consumes
			// the same stream that System.Web code would read.
			Body = request.InputStream;
			IsHttps = request.IsSecureConnection;
			Scheme = request.IsSecureConnection ? "https" : "http";

			var cookies = new NextCookieCollection();
			// A cookie name can occur more than once in the System.Web collection. The ContainsKey
			// check keeps only the first entry and avoids the exception that Dictionary.Add throws
			// on duplicates.
			foreach (var item in request.Cookies.AllKeys)
			{
				if (!cookies.ContainsKey(item))
				{
					cookies.Add(new KeyValuePair<string, string>(item, request.Cookies[item].Value));
				}
			}
			Cookies = cookies;
		}

		readonly HeaderDictionary _headers;

		static Dictionary<string, StringValues> GetHeadersDict(NameValueCollection requestHeaders)
		{
			var dictionaryResult = new Dictionary<string, StringValues>();
			// A null header collection produces an empty header dictionary rather than an
			// exception.
			if (requestHeaders == null) return dictionaryResult;
			foreach (var key in requestHeaders.AllKeys)
				dictionaryResult.Add(key, new StringValues(requestHeaders[key]));
			return dictionaryResult;
		}

		public override HttpContext HttpContext { get; }
		public override string Method { get; set; }
		public override HostString Host { get; set; }
		public override PathString PathBase { get; set; }
		public override PathString Path { get; set; }
		public override QueryString QueryString { get; set; }
		public override long? ContentLength { get; set; }
		public override string ContentType { get; set; }
		public override Stream Body { get; set; }
		public override IRequestCookieCollection Cookies { get; set; }
		public override string Scheme { get; set; }
		public override bool IsHttps { get; set; }
		public override IHeaderDictionary Headers => _headers;
		public override IQueryCollection Query { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public override string Protocol { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public override IFormCollection Form { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public override bool HasFormContentType => throw new NotImplementedException();
		public override System.Threading.Tasks.Task<IFormCollection> ReadFormAsync(System.Threading.CancellationToken cancellationToken = default)
		{
			throw new NotImplementedException();
		}
	}
}
