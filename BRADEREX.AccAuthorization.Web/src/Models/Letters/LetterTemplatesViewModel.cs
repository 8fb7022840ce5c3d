/*
 * Carries the data for the letter template list: an action name, parallel lists of ids and
 * descriptions, and a warning message. It also carries a flag and an action name for a by-rule
 * template link.
 */
using System.Collections.Generic;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using System.Web.Routing;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
    public class LetterTemplatesViewModel
    {
        public string ActionName { get; set; }

        public IList<long> Ids { get; set; }

        public IList<string> Descriptions { get; set; }

        public string WarningMessage { get; set; }

        public bool ShowTemplateByRuleLink { get; set; }

        public string ByRuleTemplateActionName { get; set; }

        /// <summary>
        /// Builds indexed route keys so the ids bind as a list. For ids {7, 9} the keys are
        /// "ids[0]"=7 and "ids[1]"=9. An empty list yields an empty dictionary, and a null Ids
        /// makes the foreach throw.
        /// </summary>
        public RouteValueDictionary GetIdsRouteValueDictionary()
        {
            RouteValueDictionary result = new RouteValueDictionary();
            int i = 0;
            foreach (long id in this.Ids)
            {
                result.Add("ids[" + i++.ToStringInvariant() + "]", id);
            }
            return result;
        }
    }
}
