/*
 * Probes a URL with a blocking GET on one shared HttpClient and counts any status below 500 as
 * alive.
 */
using System;
using System.Net.Http;

namespace ALRIMEX.Web.Main.Controllers
{
    public static class HttpServiceInspector
    {
        static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Проверяет, что сервис отвечает кодом без ошибки сервера
        /// </summary>
        public static bool IsActive(string url)
        {
            try
            {
                // A 404 or 401 still returns true. A null or malformed URL, a connection failure
                // or a timeout throws and lands in the catch as false.
                var response = _httpClient.GetAsync(new Uri(url)).Result;
                var statusCodeInt = (int) response.StatusCode;
                return statusCodeInt < 500;
            }
            catch
            {
                return false;
            }
        }

    }
}
