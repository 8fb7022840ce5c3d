/*
 * Flags enum, so values combine, for example Generic | Editor = 2 + 8 = 10.
 */
using System;

namespace MiroLin.Web.Widgets
{
  /// <summary>
  /// Widget types
  /// </summary>
  [Flags]
  public enum WidgetTypeEnum
  {
    None = 0,
    Hidden = 1,
    Generic = 2,
    QuarterSize = 4,
    Editor = 8,
    Virtual = 16
  }
}
