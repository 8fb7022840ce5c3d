/*
 * Adds the reconciliation balance functions to the shared OData model. It declares the two result
 * DTOs as complex types. It then binds bank and GL balance functions on Account2Rec to the
 * matching Account2RecODataController methods. Most functions are bound to the entity collection.
 * The four-argument BnkBalance and GLBalance overloads are bound to a single Account2Rec entity.
 */
using Microsoft.AspNet.OData.Builder;
using BRADEREX.Reconciliation.BL.OData.DTO;
using BRADEREX.Reconciliation.BL.OData.Controllers;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.OData;
using MiroLin.OData.Extensions;
using System;

namespace BRADEREX.Reconciliation.BL.OData.Builder
{
    public sealed class ReconciliationODataBuilder : INextODataBuilder
    {
        public void ConfigureBuilder(ODataConventionModelBuilder builder)
        {
            // Fails early, because every registration below dereferences the builder.
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

			// The two DTOs must be known to the model as complex types so that the functions below
			// can declare them as their return collections.
			builder.ComplexType<AccountBalanceResultDTO>();
			builder.ComplexType<BalanceResultWithCodeDTO>();
			// The null arguments in the lambda only pick which controller overload is registered.
			// They are never evaluated as real values. The one-argument and three-argument
			// BnkBalance overloads become separate collection-bound functions.
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.BnkBalance(null)).ReturnsCollection<AccountBalanceResultDTO>();
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.BnkBalance(null, null, null)).ReturnsCollection<AccountBalanceResultDTO>();
			// Drops ".Collection", so this overload is bound to one Account2Rec entity rather than
			// the set. The literal 0 and the nulls only select the four-parameter overload.
			builder.EntityType<Account2Rec>().RegisterFunction<Account2Rec, Account2RecODataController>(e => e.BnkBalance(0, null, null, null)).ReturnsCollection<AccountBalanceResultDTO>();
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.BnkBalanceByBank(null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.BnkBalanceByCompany(null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();
			// The GL functions from here on follow the same bank pattern above: two
			// collection-bound overloads, one entity-bound overload, then the by-bank and
			// by-company groupings.
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.GLBalance(null)).ReturnsCollection<AccountBalanceResultDTO>();
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.GLBalance(null, null, null)).ReturnsCollection<AccountBalanceResultDTO>();
			builder.EntityType<Account2Rec>().RegisterFunction<Account2Rec, Account2RecODataController>(e => e.GLBalance(0, null, null, null)).ReturnsCollection<AccountBalanceResultDTO>();
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.GLBalanceByBank(null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();
			builder.EntityType<Account2Rec>().Collection.RegisterFunction<Account2Rec, Account2RecODataController>(e => e.GLBalanceByCompany(null, null, null, null)).ReturnsCollection<BalanceResultWithCodeDTO>();
        }
    }
}
