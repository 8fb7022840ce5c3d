/*
 * Delegate type for a parameterless method that returns a string.
 */
namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
	public delegate string GetComplexPropertiesDelegate();
}
