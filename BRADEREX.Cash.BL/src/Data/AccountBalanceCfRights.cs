/*
 * Declares the create, read, update and delete rights for AccountBalanceCf. Its only customization
 * is the rights node name, which comes from the module's localized SR.AccountBalanceCf text.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using static BRADEREX.Cash.BL.SR;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Funkční práva pro AccountBalanceCf.
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:16</CreationTime>
    [ClassId("B5C21A4B-59C4-4C81-97E0-0BD6A251842A")]
    public class AccountBalanceCfRights : CrudRights<AccountBalanceCf>
    {
        public override string NodeName => SR.AccountBalanceCf;
    }
}
