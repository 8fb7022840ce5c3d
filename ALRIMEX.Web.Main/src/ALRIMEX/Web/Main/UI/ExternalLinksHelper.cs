/*
 * Holds named external URLs: the static constructor loads every link from the tenant
 * configuration, AddLink adds more at run time, and GetLink looks one up. A repeated key throws
 * ArgumentException, and an unknown key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Config;

namespace ALRIMEX.Web.Main.UI
{
    public static class ExternalLinksHelper
    {
        static ExternalLinksHelper()
        {
            _externalLinks = new Dictionary<string, Uri>();
            foreach (ExternalLinkElement item in ConfigProvider.TenantsConfig.ExternalLinks)
            {
                _externalLinks.Add(item.Key, item.Url);
            }
        }

        public static void AddLink(string key, Uri link)
        {
            _externalLinks.Add(key, link);
        }

        public static Uri GetLink(string key)
        {
            return _externalLinks[key];
        }

        private static readonly IDictionary<string, Uri> _externalLinks;
    }
}
