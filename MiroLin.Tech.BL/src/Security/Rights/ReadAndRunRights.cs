using System.Collections.Generic;
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Only a read right on the entity, managed by user; its comments go by the comment rights.</summary>
    public abstract class ReadEntityAndCommentRights<TEntity> : ReadEntityRights<TEntity>, ICommentsRights
    {
    }

    /// <summary>Read, create, update and delete rights of TEntity and the right to run it, managed by user.</summary>
    public abstract class RunAndManageRights<TEntity> : FunctionalRightsContainer<TEntity>, ICRUDRights
    {
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[]
        {
            SimpleRight<ReadRight>.Inst, SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst, SimpleRight<DeleteRight>.Inst,
            SimpleRight<RunRcnRight>.Inst
        };

        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }
}
