/*
 * A static read-only list of eight simple rights built once from SimpleRight<T>.Inst; besides
 * read, create, update and delete it includes CreateRec, CreatePreRec, FinishPreRec and DeleteRec.
 */
using MiroLin.Tech.BL.Security.Rights;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    internal static class RcnResultRightsHlp
    {
        internal static readonly IReadOnlyCollection<ISimpleRight> ManageByUserRights = new ISimpleRight[] { SimpleRight<ReadRight>.Inst, SimpleRight<CreateRight>.Inst, SimpleRight<CreateRecRight>.Inst, SimpleRight<CreatePreRecRight>.Inst, SimpleRight<FinishPreRecRight>.Inst, SimpleRight<UpdateRight>.Inst, SimpleRight<DeleteRight>.Inst, SimpleRight<DeleteRecRight>.Inst };
    }
}
