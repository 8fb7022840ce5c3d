/*
 * Writes newValue onto the given component and returns nothing.
 */
namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement
{
    public delegate void DynamicSetValue(object component, object newValue);
}
