/*
 * Disposing drops this thread's cache dictionary, so the next lookup starts a new one.
 */
using System;

namespace MiroLin.BL
{
  public sealed class PerUserInteractionGuard : IDisposable
  {
    public PerUserInteractionGuard()
    {
    }

    public void Dispose()
      => PerUsageOperationCache._perThreadCache = null;
  }
}
