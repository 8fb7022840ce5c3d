/*
 * Byte-backed choice of Replace, Append or Prepend; its default value 0 is Replace.
 */
namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public enum SettingOption : byte
    {
      Replace,
      Append,
      Prepend,
    }
}
