/*
 * Create, read, update and delete rights for copy schemes, listed under the copy scheme node.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.CopySchemeConfig
{
    [ClassId("091F33BE-9C5D-4B40-9B68-B45E9B8567B6")]
    public class CopySchemeRights : CrudRights<CopyScheme>
    {
        public override string NodeName => SR.CopyScheme;
    }
}
