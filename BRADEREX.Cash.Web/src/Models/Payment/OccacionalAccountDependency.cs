/*
 * Two plain string holders with no behaviour: one holds a single dependent property value, the
 * other holds four, labelled type, local, IBAN and free-form.
 */
using System.Web;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class OccacionalAccountDependency
    {
        public string dependentProperty { get; set; }
    }
    public class OccacionalAccountIdDependency
    {
        public string dependentPropertyType { get; set; }
        public string dependentPropertyLocal { get; set; }
        public string dependentPropertyIban { get; set; }
        public string dependentPropertyFreeForm { get; set; }
    }
}
