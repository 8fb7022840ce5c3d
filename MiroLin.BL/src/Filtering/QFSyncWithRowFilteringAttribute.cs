using System;

namespace MiroLin.BL.Filtering
{
  /// <summary>
  /// Атрибут, устанавливающий синхронизацию данного источника данных с фильтрацией строк.
  /// Сам по себе атрибут ничего не делает, но анализируется при фильтрации строк.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class QFSyncWithRowFilteringAttribute : Attribute
  {
    public bool Sync { get; }

    /// <summary>
    /// Sync defaults to false, so applying the attribute without an argument does not turn
    /// synchronization on.
    /// </summary>
    public QFSyncWithRowFilteringAttribute(bool sync = false)
    {
      Sync = sync;
    }
  }
}
