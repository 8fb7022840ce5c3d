/*
 * References a client script by portlet name and script id, with optional server data, and renders
 * them as JSON for conditions and button actions.
 */
using MiroLin.BL.Serialization;
using Newtonsoft.Json.Converters;
using System.Web.Helpers;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class ScriptInfo
    {
        private readonly string _portletName;
        private readonly string _scriptId;
        private readonly object _serverData;

        internal ScriptInfo(string portletName, string scriptId, object serverData)
        {
            _portletName = portletName;
            _scriptId = scriptId;
            _serverData = serverData;
        }

        public string ToJson()
        {
            // Enums in the server data serialize as their names rather than numbers, and null data
            // gives the literal null.
            var serverData = _serverData == null ? "null" : JSON.SerializeObject(_serverData, new StringEnumConverter());

            return $@"{{
                           ""portletName"":""{_portletName}"",
                           ""scriptId"":""{_scriptId}"",
                           ""serverData"":{serverData}
                      }}";
        }
    }
}
