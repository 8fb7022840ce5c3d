using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
	/// <summary>
	/// Posting entities add run-post and undo-post rights on top of the standard CRUD rights.
	/// </summary>
	public abstract class PostingRights<TEntity> : CrudRights<TEntity> where TEntity : IEntity
	{
        /// <summary>
		/// Gets the list of simple rights for managing by user
		/// Returned value should not be null or contains null-elements
		/// </summary>
		public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => 
            PostingRightsHlp.ManageByUserRights ?? (PostingRightsHlp.ManageByUserRights =
                FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights, new ISimpleRight[] { SimpleRight<RunPostRight>.Inst, SimpleRight<UndoPostRight>.Inst }));
    }

    /// <summary>
    /// Holds the posting rights list once for every PostingRights type, whatever its entity.
    /// </summary>
    internal static class PostingRightsHlp
    {
        /// <summary>
        /// Filled lazily on first read and reused after; it is shared across all generic
        /// instantiations.
        /// </summary>
        internal static IReadOnlyCollection<ISimpleRight> ManageByUserRights;
    }
}
