/*
 * Wraps HTTP context tasks: a response cookie, the server map path, and cache removal.
 */
using System.Web;

namespace MiroLin.BL
{
    public interface IHttpContextHelper
    {
        void AddCookieToResponse(string key, string value);
        string GetServerMapPath();
        void RemoveHttptContextFromCache();
    }
}
