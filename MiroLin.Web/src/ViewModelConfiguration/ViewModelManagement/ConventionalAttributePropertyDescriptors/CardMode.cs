using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Flags, so Edit | View (value 3) means a property appears in both modes.
    /// </summary>
    [Flags]
    public enum CardMode
    {
      /// <summary>
      /// Indicates that a property is editable
      /// </summary>
      Edit = 0x01,

      /// <summary>
      /// Indicates that a property is read-only
      /// </summary>
      View = 0x02
    }
}
