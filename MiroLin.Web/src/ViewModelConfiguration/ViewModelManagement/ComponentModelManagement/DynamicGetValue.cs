/*
 * Reads a value from the given component, with object as both argument and result type.
 */
namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement
{
    public delegate object DynamicGetValue(object component);
}
