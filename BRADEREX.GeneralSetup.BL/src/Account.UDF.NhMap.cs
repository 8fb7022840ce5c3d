#region using

using MiroLin.Tech.BL.UDF;
using MiroLin.BL;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// NHibernate mapping.
    /// </summary>
    public class AccountUDFNhibMap : EntityUDFNhibMap<AccountUDF, Account, long>
    {
    }
}
