using System.Diagnostics.CodeAnalysis;
using MiroLin.Tools;
using MiroLin.Tools.Annotations;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.Definitions;
using MiroLin.Tech.BL.Security.RetricModules;
using MiroLin.Tech.BL.Contracts.Security;
using BRADEREX.GeneralSetup.BL.Security;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Tech.BL.Users.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools.Localization;
using MiroLin.Tools.Zlib;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    /// <summary>
    /// Binds the SpotExchange rights to its repository as a functional right definition.
    /// </summary>
    public class SpotExchangeRightDef : RepositoryFunctionalRightDef<SpotExchange, long, SpotExchangeRepository, SpotExchangeRights>
    {
    }
}
