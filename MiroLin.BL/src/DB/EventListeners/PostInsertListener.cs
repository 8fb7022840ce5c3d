/*
 * Republishes NHibernate post-insert events through the static OnPostInsertHandler event, wrapping
 * each one in OnPostInsertEventArgs. The async method runs the same code synchronously.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using NHibernate.Event;

namespace MiroLin.BL.DB.EventListeners
{
  public class OnPostInsertEventArgs : EventArgs
  {
    public PostInsertEvent Event { get; set; }
  }

  public class PostInsertListener : IPostInsertEventListener
  {
    public static event EventHandler<OnPostInsertEventArgs> OnPostInsertHandler;

    public void OnPostInsert(PostInsertEvent @event)
    {
      // A null event throws before any handler runs.
      if (@event == null)
      {
        throw new ArgumentNullException(nameof(@event));
      }

      // The sender is null because the event is static and has no instance to report.
      OnPostInsertHandler?.Invoke(null, new OnPostInsertEventArgs() { Event = @event });
    }

    public Task OnPostInsertAsync(PostInsertEvent @event, CancellationToken cancellationToken)
    {
      OnPostInsert(@event);

      return Task.CompletedTask;
    }
  }
}
