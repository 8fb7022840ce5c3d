/*
 * Forwards each NHibernate load event to the static Load event when a handler is attached; the
 * async method runs the same code synchronously and returns a completed task.
 */
using System.Threading;
using System.Threading.Tasks;

using NHibernate.Event;

namespace MiroLin.BL.DB.EventListeners
{
  public class LoadListener : ILoadEventListener
  {
    public static event LoadEventHandler Load;

    public void OnLoad(LoadEvent @event, LoadType loadType)
    {
      Load?.Invoke(@event);
    }

    public Task OnLoadAsync(LoadEvent @event, LoadType loadType, CancellationToken cancellationToken)
    {
      OnLoad(@event, loadType);

      return Task.CompletedTask;
    }
  }
}
