using System;

namespace MiroLin.BL.ImportExport
{
  /// <summary>
  /// Признак про пропуск валидации для свойства при импорте (например, для вычисляемых свойств)
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class SkipXEYeValidationAttribute : Attribute
  {
    /// <summary>
    /// Marker only; the importer checks for it to skip validating the property.
    /// </summary>
    public SkipXEYeValidationAttribute() { }
  }
}
