/*
 * Gives AccountGroup the standard CRUD rights, and its node in the rights tree is labelled with
 * the localized SR.AccountGroup text.
 */
using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("6b946fd6-2018-48cb-922a-31ab76551c21")]
    public class AccountGroupRights : CrudRights<AccountGroup>
    {
        public override string NodeName
        {
            get
            {
                return SR.AccountGroup;
            }
        }
    }
}
