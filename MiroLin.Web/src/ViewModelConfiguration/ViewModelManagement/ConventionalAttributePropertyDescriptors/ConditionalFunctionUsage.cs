/*
 * Three modes for a conditional function: Or, And or Replace.
 */
namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public enum ConditionalFunctionUsage
    {
      Or,
      And,
      Replace
    }
}
