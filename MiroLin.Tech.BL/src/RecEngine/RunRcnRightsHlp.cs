/*
 * A static read-only list of the five simple rights managed per user: read, create, update, delete
 * and RunRcn.
 */
using MiroLin.Tech.BL.Security.Rights;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    internal static class RunRcnRightsHlp
    {
        internal static readonly IReadOnlyCollection<ISimpleRight> ManageByUserRights = new ISimpleRight[] { SimpleRight<ReadRight>.Inst, SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst, SimpleRight<DeleteRight>.Inst, SimpleRight<RunRcnRight>.Inst };
    }
}
