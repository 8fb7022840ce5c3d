/*
 * Test doubles for System.Web's abstract request and response types and for IIdentity, so code
 * that takes HttpRequestBase, HttpResponseBase or IIdentity can run without a web server. Each
 * fake returns only the values given to its constructor or fixed ones. The response keeps all
 * written text in one StringWriter, which tests read back through Output.
 */
using System.Collections.Specialized;
using System.IO;
using System.Security.Principal;
using System.Web;

namespace Presentation.Test.MvcFakes
{
    /// <summary>A request for the given app-relative path and method, with the given form values.</summary>
    public class FakeHttpRequest : HttpRequestBase
    {
        private readonly string _appRelativePath;
        private readonly string _httpMethod;
        private readonly bool _isAuthenticated;
        private readonly NameValueCollection _form;

        /// <summary>
        /// The default request is an unauthenticated GET of "~/" with an empty form.
        /// </summary>
        public FakeHttpRequest() : this("~/", "GET", false, new NameValueCollection()) { }

        public FakeHttpRequest(string appRelativePath, string httpMethod, bool isAuthenticated, NameValueCollection form)
        {
            _appRelativePath = appRelativePath;
            _httpMethod = httpMethod;
            _isAuthenticated = isAuthenticated;
            _form = form;
        }

        public override string AppRelativeCurrentExecutionFilePath => _appRelativePath;
        /// <summary>
        /// PathInfo is always empty, whatever path was given.
        /// </summary>
        public override string PathInfo => string.Empty;
        public override string HttpMethod => _httpMethod;
        public override bool IsAuthenticated => _isAuthenticated;
        public override NameValueCollection Form => _form;
        /// <summary>
        /// Each request gets its own empty query string; the constructor has no way to fill it.
        /// </summary>
        public override NameValueCollection QueryString { get; } = new NameValueCollection();
    }

    /// <summary>A response whose written text is kept in Output.</summary>
    public class FakeHttpResponse : HttpResponseBase
    {
        private readonly StringWriter _output = new StringWriter();

        public override TextWriter Output => _output;
        public override void Write(string s) => _output.Write(s);
        /// <summary>
        /// Virtual paths come back unchanged.
        /// </summary>
        public override string ApplyAppPathModifier(string virtualPath) => virtualPath;
    }
}

namespace Presentation.Test.MvcFakes
{
    /// <summary>An authenticated forms identity of the given name.</summary>
    public class FakeIdentity : IIdentity
    {
        private readonly string _name;

        public FakeIdentity(string userName) { _name = userName; }

        public string AuthenticationType => "Forms";
        /// <summary>
        /// A null or empty user name makes the identity unauthenticated.
        /// </summary>
        public bool IsAuthenticated => !string.IsNullOrEmpty(_name);
        public string Name => _name;
    }
}
