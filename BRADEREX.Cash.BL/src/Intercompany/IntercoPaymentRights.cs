/*
 * Declares CRUD rights for IntercoPayment, whose node is named by the IntercoPayment resource, and
 * a functional right definition that ties those rights to the extended IntercoPayment repository
 * keyed by long.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
    [ClassId("CCDC5E99-CE47-465F-9963-23D1276AA804")]
    public class IntercoPaymentRights : CrudRights<IntercoPayment>
    {
        public override string NodeName => SR.IntercoPayment;
    }

    public class IntercoPaymentRightDef : RepositoryFunctionalRightDef<IntercoPayment, long, IRepositoryExtended<IntercoPayment, long>, IntercoPaymentRights>
    {
    }
}
