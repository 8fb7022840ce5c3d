/*
 * Forwards requests under odata/ to the configured OData service and returns its body as JSON,
 * after checking that an Authorization header is present and that the built URL stays under the
 * service's odata/ root.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace Vue2Spa.Controllers {
	public class OdataController : Controller {
		private readonly string _odataUrl;

		public OdataController(IConfiguration configuration) {
			_odataUrl = configuration.GetSection("ODataUrlPath").Value;
		}
		public async Task<IActionResult> Index(string path, [FromHeader]string authorization,
			[FromHeader]string accept ) {
			if (string.IsNullOrEmpty(authorization)) {
				// Thrown rather than returned, so the exception middleware turns it into a 500
				// that carries this message.
				throw new Exception($"UnAuthorized access");
			}
			// The query string keeps its leading ?, so it can be appended directly.
			var url = $"{_odataUrl}/odata/{path}" + Request.QueryString;
			if (!IsWithinODataRoot(url)) {
				return BadRequest();
			}
			// The caller's headers go through unchanged; the true flag turns names like
			// Accept_Language into Accept-Language.
			var response = await url.WithHeaders(new {
				Accept = accept,
				Authorization = authorization,
				User_Agent = Request.Headers["User-Agent"],
				Accept_Language = Request.Headers["Accept-Language"],
				Accept_Encoding = Request.Headers["Accept-Encoding"]
			}, true).GetStringAsync(completionOption: HttpCompletionOption.ResponseContentRead);
			return Content(response, "application/json");
		}

		private bool IsWithinODataRoot(string url) {
			var root = new Uri($"{_odataUrl}/odata/");
			// Uri normalises dot segments, so a path like ../x climbs out of odata/ and fails the
			// prefix test.
			if (!Uri.TryCreate(url, UriKind.Absolute, out var target)) {
				return false;
			}
			return Uri.Compare(root, target, UriComponents.SchemeAndServer, UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase) == 0
				&& target.AbsolutePath.StartsWith(root.AbsolutePath, StringComparison.Ordinal);
		}
	}
}
