/*
 * Holds a named group with its list of ViewProperty items and a list of group names.
 */
using System.Collections.Generic;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    internal class MainGroup
    {
        public string Name { get; set; }
        public IList <ViewProperty> Properties { get; set; }
        public IList<string> Groups { get; set; }
    }
}
