/*
 * Describes one filter condition: a target property path, operator text with a negation flag, a
 * display-text path and template, OR-group membership and number, an independence flag, and a
 * validation property with its value.
 */
using MiroLin.BL;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public class PropertyFilter
    {
        public PropertyPathInfo TargetPropertyPath { get; set; }

        public string Operator { get; set; }

        public bool IsNot { get; set; }

        public PropertyPathInfo DisplayTextPropertyPath { get; set; }

        public string DisplayTextTemplate { get; set; }

        public bool Independent { get; set; }

        public bool InOrGroup { get; set; }

        public int OrGroupNumber { get; set; }

        public PropertyPathInfo ValidationProperty { get; set; }

        public object ValidationValue { get; set; }
    }
}
