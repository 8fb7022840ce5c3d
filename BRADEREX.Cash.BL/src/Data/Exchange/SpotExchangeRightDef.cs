/*
 * Registers functional rights for spot exchanges, tying the entity and its long key to its
 * repository and CRUD rights class.
 */
using System.Diagnostics.CodeAnalysis;
using MiroLin.Tools;
using JetBrains.Annotations;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Warnings;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    public class SpotExchangeRightDef : RepositoryFunctionalRightDef<SpotExchange, long, SpotExchangeRepository, SpotExchangeRights>
    {
    }
}
