/*
 * Declares the commit behavior choice and the delegate shapes for modification and transaction-end
 * callbacks; the Simple variants omit the event arguments.
 */
using System.Collections.Generic;
using MiroLin.BL.NHibSession;

namespace MiroLin.BL
{
	public enum OnCommitBehavior
	{
		NoOnCommit = 0,
		OnCommit = 1,
		FlashAndOnCommit = 2
	}

	public delegate void OnModificationOperation(OnCommitBehaviorEventArgs args, IEntity changedEntity);
	public delegate void OnModificationOperationSimple(IEntity changedEntity);

	public delegate void OnAfterTransactionEnd(OnCommitBehaviorEventArgs args);
	/// <summary>
	/// Changed entities arrive grouped by entity Type, each group as a read-only collection of
	/// ChangedEntityDescr.
	/// </summary>
	public delegate void OnTransactionEnd(OnCommitBehaviorEventArgs args, 
		IReadOnlyDictionary<System.Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities);
	public delegate void OnTransactionEndSimple(IReadOnlyDictionary<System.Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities);
	/// <summary>
	/// This has the same signature as OnTransactionEnd, but C# does not convert between different
	/// delegate types, so handlers of one cannot be assigned to the other.
	/// </summary>
	public delegate void OnTransactionEndIsFlashNeeded(OnCommitBehaviorEventArgs args, 
		IReadOnlyDictionary<System.Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities);

}
