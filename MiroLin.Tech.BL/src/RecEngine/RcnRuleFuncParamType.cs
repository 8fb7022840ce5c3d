/*
 * Byte codes, starting at 1, for the value kinds a rule function parameter can take.
 */
using System;

namespace MiroLin.Tech.BL.RecEngine
{
    public enum RcnRuleFuncParamType : byte
    {
        String = 1,
        Char = 2,
        Decimal = 3,        
        DateTime = 4,
        Bool = 5,
        PropPath = 6,
        Custom = 7,
        HashedString = 8
    }
}
