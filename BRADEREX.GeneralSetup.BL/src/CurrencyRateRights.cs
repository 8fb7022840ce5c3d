/*
 * CRUD rights for CurrencyRate, whose node name comes from the SR.CurrencyRate resource string.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("6E40849E-1106-4785-B901-11BC012B4DC7")]
    public class CurrencyRateRights : CrudRights<CurrencyRate>
    {
        public override string NodeName => SR.CurrencyRate;
    }
}
