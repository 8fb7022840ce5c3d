/*
 * A named copy scheme entity of a given type, which can be marked default.
 */
using MiroLin.BL;
using System;

namespace MiroLin.Tech.BL.RecEngine
{
    public interface ICopyScheme : IEntity
    {
        Boolean IsDefault { get; set; }
        String Name { get; set; }
        CopySchemeType CopySchemeType { get; set; }
    }
}
