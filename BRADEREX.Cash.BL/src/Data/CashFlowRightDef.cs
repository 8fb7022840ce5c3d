using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Right def for cash flows.
    /// </summary>
    [ClassId("61219914-AD40-4692-996E-AF0BBE79E57B")]
    public class CashFlowRightDef : RepositoryFunctionalRightDef<CashFlow, long, CashFlowRepository, CashFlowRights>
    {
    }
}
