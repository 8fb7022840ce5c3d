/*
 * Adds the cash module's types and operations to a shared OData convention model builder. It
 * registers the balance result DTOs as complex types and hides some entity properties from the
 * model. It then adds balance functions on Account2Cash that return collections of those DTOs.
 * Last, it exposes treasury transfers as an entity set with a SendToBank action.
 */
using System;
using Microsoft.AspNet.OData.Builder;
using MiroLin.OData;
using MiroLin.OData.Extensions;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.OData.Controllers;
using BRADEREX.Cash.BL.OData.DTO;
using MiroLin.OData.Edm;

namespace BRADEREX.Cash.BL.OData.Builder
{
    public class CashODataBuilder : INextODataBuilder
    {
        public void ConfigureBuilder(ODataConventionModelBuilder builder)
        {
            // A null builder fails at once with ArgumentNullException rather than failing partway
            // through registration.
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            // These DTOs are the return element types of the functions below, so they are added to
            // the model as complex types first.
            builder.ComplexType<AccountBalanceResultDTO>();
            builder.ComplexType<BalanceResultWithCodeDTO>();

            // Removes IDbCode from the CashFlow EDM type so it is not exposed through OData.
            builder.EntityType<CashFlow>().Ignore(e => e.IDbCode);

            //CashFlow by WithCodeDms Company
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.CfBalanceByCompany(null, null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();

            //CashFlow by WithCodeDms Bank
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.CfBalanceByBank(null, null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();

            //Bank by WithCodeDms Company
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.BnkBalanceByCompany(null, null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();

            //Bank by WithCodeDms Bank
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.BnkBalanceByBank(null, null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();

            //CashFlow by LegalEntity
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.CfBalance(null)).ReturnsCollection<AccountBalanceResultDTO>();
            // The CfBalance functions differ by arity: one argument and four arguments here, both
            // bound to the Account2Cash collection.
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.CfBalance(null, null, null, null)).ReturnsCollection<AccountBalanceResultDTO>();
            // This five-argument CfBalance is bound to a single Account2Cash entity, not the
            // collection. The 0 fills its first parameter, which takes a value type.
            builder.EntityType<Account2Cash>().RegisterFunction<Account2Cash, Account2CashODataController>(e => e.CfBalance(0, null, null, null, null)).ReturnsCollection<AccountBalanceResultDTO>();

            //Bank by LegalEntity
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.BnkBalance(null)).ReturnsCollection<AccountBalanceResultDTO>();
            // These mirror the CfBalance registrations for bank balances: one-argument and
            // four-argument overloads on the collection.
            builder.EntityType<Account2Cash>().Collection.RegisterFunction<Account2Cash, Account2CashODataController>(e => e.BnkBalance(null,null,null,null)).ReturnsCollection<AccountBalanceResultDTO>();
            // The five-argument BnkBalance is bound to a single entity, matching the CfBalance
            // binding above.
            builder.EntityType<Account2Cash>().RegisterFunction<Account2Cash, Account2CashODataController>(e => e.BnkBalance(0, null, null, null, null)).ReturnsCollection<AccountBalanceResultDTO>();

            // Removes BalType from both balance-impact types in the EDM model.
            builder.EntityType<CashBnkBalanceImpact2I>().Ignore(e => e.BalType);
            builder.EntityType<CashFlowBalanceImpact2I>().Ignore(e => e.BalType);

            #region Treasury Transfer

            // The entity set name comes from the shared naming convention, so it matches the names
            // used for other sets.
            builder.EntitySet<TreasuryTransferDTO>(EdmModelBuilder.GetConventionEntitySetName(typeof(TreasuryTransferDTO)));
            // SendToBank exists twice: bound to one TreasuryTransferDTO here, and to the
            // collection with a list of long "ids" below.
            builder.EntityType<TreasuryTransferDTO>().Action("SendToBank");
            builder.EntityType<TreasuryTransferDTO>().Collection.Action("SendToBank").CollectionParameter<long>("ids");

            #endregion
        }
    }
}
