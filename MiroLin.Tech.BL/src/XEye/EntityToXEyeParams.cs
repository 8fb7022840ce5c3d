/*
 * Immutable holder that passes a functional right, its policy conditions and entity extenders
 * keyed by type as one argument; the constructor stores the given references unchanged.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.XEye
{
    public class EntityToXEyeParams
    {
        public FunctionalRight Right { get; }
        public IList<XEyePolicyFuncRightCond> Conds { get; }
        public IDictionary<Type, IEntityExtender> Extenders { get; }

        public EntityToXEyeParams(FunctionalRight right, IList<XEyePolicyFuncRightCond> conds, IDictionary<Type, IEntityExtender> extenders)
        {
            Right = right;
            Conds = conds;
            Extenders = extenders;
        }
    }
}
