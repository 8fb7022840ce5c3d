/*
 * Delegate signature for handlers of an NHibernate LoadEvent; @event escapes the keyword.
 */
using NHibernate.Event;

namespace MiroLin.BL.DB.EventListeners
{
	public delegate void LoadEventHandler(LoadEvent @event);
}
