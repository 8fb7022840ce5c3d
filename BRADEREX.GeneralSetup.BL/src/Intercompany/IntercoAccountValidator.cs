using MiroLin.Tools;

using MiroLin.Tech.BL.Security;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{
    /// <summary>
    /// Interco Accounts validator
    /// </summary>
    public class IntercoAccountValidator : AccountBaseValidator<IntercoAccount, Company>
    {
    
    }
}
