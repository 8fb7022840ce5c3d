#region using

using System.Linq.Expressions;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL.UDF;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Validation for entity `AccountUDF`.
    /// </summary>
    public class AccountUDFValidator : EntityUDFValidator<AccountUDF, Account, long>
    {
    }
}
