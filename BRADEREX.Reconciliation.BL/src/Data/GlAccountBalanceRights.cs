/*
 * CRUD rights for AccountBalanceGl with a fixed class identifier, where NodeName returns the
 * localized GL account balance name.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data {
    [ClassId("E793C494-5038-4273-A643-85185596ED4E")]
    public class GlAccountBalanceRights : CrudRights<AccountBalanceGl> {
        public override string NodeName => SR.GlAccountBalance;
    }
}
