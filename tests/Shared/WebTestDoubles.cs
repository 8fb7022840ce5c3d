using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Routing;

namespace ALRIMEX.Web.Tests
{
    // The web areas' test projects share these (each links this file): the site's parts run outside a web server.

    /// <summary>The session's user signed in again with one more role, holding those of the default policies (the granted rights are
    /// read as the user signs in).</summary>
    public static class TestSignIn
    {
        /// <summary>
        /// Builds a role whose code is "R" plus the codes joined by underscores, so codes "A" and
        /// "B" give "RA_B". It adds the matching default policy for each code. Single throws when
        /// no default policy, or more than one, has a given code.
        /// </summary>
        public static void WithDefaultPolicies(MiroLin.Tech.BL.Security.DefSecurityPoliciesContainer policies, params string[] codes)
        {
            var session = MiroLin.BL.IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>();
            var user = session.CurrentUser;
            var role = new MiroLin.Tech.BL.Users.UserRole { Code = "R" + string.Join("_", codes) };
            foreach (var code in codes)
                role.SecurityPolicies.Add(System.Linq.Enumerable.Single(policies.GetDefPolicies(), p => p.Code == code));
            user.Entity.UserRoles.Add(role);
            // The user is assigned back to the session only after the role is added, so the
            // sign-in reads the new rights.
            session.CurrentUser = user;
        }
    }

    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// Stays null unless a test sets it.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>No SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        /// <summary>
        /// Left empty so that re-initialization loads no SBy filters.
        /// </summary>
        public override void ReInitializeSBy() { }
        /// <summary>
        /// Any code path that asks for a token of the current context fails with
        /// NotSupportedException.
        /// </summary>
        public override int GetTokenForCurrentContext() => throw new NotSupportedException();
    }

    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        /// <summary>
        /// Registered as a singleton, so every resolution of the security manager gets the same
        /// NoSBySecurityManager instance.
        /// </summary>
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>A request outside a web server (System.Web's own HttpContext would switch the settings to a site's Web.config).</summary>
    public class TestHttpContext : HttpContextBase
    {
        private readonly TestRequest _request;
        private readonly TestResponse _response = new TestResponse();
        private readonly System.Collections.IDictionary _items = new System.Collections.Hashtable();
        public TestHttpContext(Uri url, System.Collections.Specialized.NameValueCollection form = null) { _request = new TestRequest(url, form); }
        public override HttpRequestBase Request => _request;
        public override HttpResponseBase Response => _response;
        /// <summary>
        /// While System.Web serves a request, that request's Items are used so both contexts share
        /// one page stack. Otherwise this context's own Hashtable is used.
        /// </summary>
        public override System.Collections.IDictionary Items => HttpContext.Current?.Items ?? _items; // System.Web's request's, when one is served (its pages' stack)
        /// <summary>
        /// Returns null for every service type.
        /// </summary>
        public override object GetService(Type serviceType) => null;
    }

    public class TestRequest : HttpRequestBase
    {
        private readonly Uri _url;
        private readonly System.Collections.Specialized.NameValueCollection _empty = new System.Collections.Specialized.NameValueCollection();
        private readonly System.Collections.Specialized.NameValueCollection _form;
        /// <param name="form">The posted form's fields (none when null).</param>
        public TestRequest(Uri url, System.Collections.Specialized.NameValueCollection form = null) { _url = url; _form = form ?? _empty; }
        public override Uri Url => _url;
        public override Uri UrlReferrer => _url;
        public override string ApplicationPath => "/";
        /// <summary>
        /// For a URL whose path is /Card/Edit and whose query is ?id=1, this gives "~/Card/Edit".
        /// The query is left out.
        /// </summary>
        public override string AppRelativeCurrentExecutionFilePath => "~" + _url.AbsolutePath;
        public override string CurrentExecutionFilePath => _url.AbsolutePath;
        public override string PathInfo => "";
        public override string HttpMethod => "POST"; // the card posted back
        private System.Collections.Specialized.NameValueCollection _params;
        /// <summary>
        /// Filled from QueryString on the first read and then cached. Form fields, cookies and
        /// server variables are not merged in.
        /// </summary>
        public override System.Collections.Specialized.NameValueCollection Params => _params ?? (_params = QueryString); // the address's query, as a request's Params holds it
        /// <summary>
        /// Parsed from the URL's query on each read, so each call returns a new collection.
        /// </summary>
        public override System.Collections.Specialized.NameValueCollection QueryString => HttpUtility.ParseQueryString(_url.Query);
        public override System.Collections.Specialized.NameValueCollection Form => _form;
        public override System.Collections.Specialized.NameValueCollection Headers => _empty;
        public override System.Collections.Specialized.NameValueCollection ServerVariables => _empty;
        public override string this[string key] => null;
        public override bool IsLocal => false;
        /// <summary>
        /// Builds a new capabilities object on each read. It reports only the browser name.
        /// </summary>
        public override HttpBrowserCapabilitiesBase Browser => new HttpBrowserCapabilitiesWrapper(new HttpBrowserCapabilities { Capabilities = new System.Collections.Hashtable { ["browser"] = "Firefox" } }); // a card's list views ask
        public override RequestContext RequestContext { get; set; }
        /// <summary>
        /// Shares the parsed query and the same form collection with this request.
        /// </summary>
        public override UnvalidatedRequestValuesBase Unvalidated => new TestUnvalidatedValues(QueryString, _form);
    }

    public class TestUnvalidatedValues : UnvalidatedRequestValuesBase
    {
        private readonly System.Collections.Specialized.NameValueCollection _values, _form;
        public TestUnvalidatedValues(System.Collections.Specialized.NameValueCollection values, System.Collections.Specialized.NameValueCollection form) { _values = values; _form = form; }
        public override System.Collections.Specialized.NameValueCollection QueryString => _values;
        public override System.Collections.Specialized.NameValueCollection Form => _form;
        public override HttpCookieCollection Cookies => new HttpCookieCollection();
    }

    public class TestResponse : HttpResponseBase
    {
        public override string ContentType { get; set; }
        /// <summary>
        /// Starts at 200 until the code under test sets another status.
        /// </summary>
        public override int StatusCode { get; set; } = 200;
        public override bool TrySkipIisCustomErrors { get; set; }
        public override TextWriter Output { get; set; }
        /// <summary>
        /// Returns the path unchanged, so generated links get no cookieless session segment.
        /// </summary>
        public override string ApplyAppPathModifier(string virtualPath) => virtualPath;
    }

    /// <summary>A request carrying posted files; the response keeps what is written to it.</summary>
    public class UploadContext : TestHttpContext
    {
        private readonly UploadRequest _request;
        private readonly WrittenResponse _response = new WrittenResponse();
        /// <summary>
        /// Posts one file without a form. The base context gets only the URL, and the file-carrying
        /// request replaces its request.
        /// </summary>
        public UploadContext(Uri url, string name, byte[] content) : base(url) { _request = new UploadRequest(url, name, content); }
        /// <summary>A form posted with its files.</summary>
        public UploadContext(Uri url, System.Collections.Specialized.NameValueCollection form, params PostedFile[] files) : base(url, form) { _request = new UploadRequest(url, form, files); }
        public override HttpRequestBase Request => _request;
        public override HttpResponseBase Response => _response;
    }

    public class WrittenResponse : TestResponse
    {
        public readonly StringBuilder Text = new StringBuilder();
        /// <summary>
        /// Collects each Write(string) call so a test can read the body from Text. Other write
        /// overloads are not overridden.
        /// </summary>
        public override void Write(string s) => Text.Append(s);
    }

    public class UploadRequest : TestRequest
    {
        private readonly Files _files;
        /// <summary>
        /// Passing a null form makes TestRequest use its empty collection.
        /// </summary>
        public UploadRequest(Uri url, string name, byte[] content) : this(url, null, new PostedFile(name, content)) { }
        public UploadRequest(Uri url, System.Collections.Specialized.NameValueCollection form, params PostedFile[] files) : base(url, form) { _files = new Files(files); }
        public override HttpFileCollectionBase Files => _files;
    }

    public class Files : HttpFileCollectionBase
    {
        private readonly HttpPostedFileBase[] _files;
        public Files(params HttpPostedFileBase[] files) { _files = files; }
        public override int Count => _files.Length;
        public override HttpPostedFileBase this[int index] => _files[index];
        /// <summary>
        /// Returns the first file whatever name is asked for.
        /// </summary>
        public override HttpPostedFileBase this[string name] => _files[0];
        /// <summary>
        /// Each file is keyed "file", so AllKeys holds one "file" per file. The enumerator yields
        /// these keys, not the files.
        /// </summary>
        public override string[] AllKeys => Array.ConvertAll(_files, f => "file");
        public override System.Collections.IEnumerator GetEnumerator() => AllKeys.GetEnumerator();
    }

    public class PostedFile : HttpPostedFileBase
    {
        private readonly string _name;
        private readonly MemoryStream _content;
        /// <summary>
        /// The MemoryStream wraps the given array. ContentLength is its length cast to int, and
        /// each reader of InputStream moves the same stream's position.
        /// </summary>
        public PostedFile(string name, byte[] content) { _name = name; _content = new MemoryStream(content); }
        public override string FileName => _name;
        public override int ContentLength => (int)_content.Length;
        public override string ContentType => "text/plain";
        public override Stream InputStream => _content;
    }
}
