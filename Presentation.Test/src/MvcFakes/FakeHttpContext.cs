/*
 * Provides an HttpContextBase for MVC tests built from a fake request, a fake response and an
 * optional principal. The constructors either create a FakeHttpRequest from a path, HTTP method,
 * authentication flag and form values, or take a supplied request. Request creates a default fake
 * request on first access when none was given.
 */
using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using MvcFakes;

namespace Presentation.Test.MvcFakes {
    public class FakeHttpContext : HttpContextBase {
        private HttpRequestBase _request;
        private readonly IPrincipal _principal;
        private readonly FakeHttpResponse _response = new FakeHttpResponse();

        public FakeHttpContext() { }

        public FakeHttpContext(string appRelativePath) : this(appRelativePath, "GET", false, new NameValueCollection()) { }

        /// <summary>
        /// Chains to the four-argument constructor with isAuthenticated set to true, then adds a
        /// principal for the given user name.
        /// </summary>
        public FakeHttpContext(string appRelativePath, string userName) : this(appRelativePath, "GET", true, new NameValueCollection()) { _principal = new FakePrincipal(userName); }

        public FakeHttpContext(string appRelativePath, string httpMethod, bool isAuthenticated, NameValueCollection form) { _request = new FakeHttpRequest(appRelativePath, httpMethod, isAuthenticated, form); }

        public FakeHttpContext(HttpRequestBase request) { _request = request; }

        /// <summary>
        /// Created once and then cached, so later reads return the same request object.
        /// </summary>
        public override HttpRequestBase Request => _request ?? (_request = new FakeHttpRequest());

        /// <summary>
        /// Returns null unless the user-name constructor was used.
        /// </summary>
        public override IPrincipal User { get => _principal; set => _ = value; }

        /// <summary>
        /// The same response instance is returned for the lifetime of the context.
        /// </summary>
        public override HttpResponseBase Response => _response;

    }
}
