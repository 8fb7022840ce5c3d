/*
 * A plain class, not derived from Attribute, with no state and only a parameterless constructor.
 */
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public class ComponentPropertyAttribute
    {
        public ComponentPropertyAttribute()
        {

        }
    }
}
