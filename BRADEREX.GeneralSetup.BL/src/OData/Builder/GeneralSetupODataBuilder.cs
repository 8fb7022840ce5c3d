/*
 * Adds the general setup types to the shared OData convention model. It first removes some
 * navigation and collection properties from the BankBranch, BankBranchContact and Company entity
 * types. It then registers entity sets for the branch, contact, company and account DTOs. Each set
 * is named by the convention from EdmModelBuilder, so set names follow the DTO type names.
 */
using BRADEREX.GeneralSetup.BL.OData.DTO;
using Microsoft.AspNet.OData.Builder;
using System;
using MiroLin.OData;
using MiroLin.OData.DTO;
using MiroLin.OData.Edm;

namespace BRADEREX.GeneralSetup.BL.OData.Builder
{
    public class GeneralSetupODataBuilder : INextODataBuilder
    {
        public void ConfigureBuilder(ODataConventionModelBuilder builder)
        {
            // A null builder throws rather than being skipped.
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // The Ignore calls drop these properties from the EDM model, so they are neither
            // exposed nor queryable through OData.
            ConfigureBankBranch(builder.EntityType<BankBranch>());
            ConfigureBankBranchContact(builder.EntityType<BankBranchContact>());
            ConfigureCompany(builder.EntityType<Company>());


            // Only the DTO types get entity sets here. The entity types above are only configured.
            builder.EntitySet<BankBranchContactDto>(EdmModelBuilder.GetConventionEntitySetName(typeof(BankBranchContactDto)));
            builder.EntitySet<BankBranchDto>(EdmModelBuilder.GetConventionEntitySetName(typeof(BankBranchDto)));
            builder.EntitySet<CompanyDto>(EdmModelBuilder.GetConventionEntitySetName(typeof(CompanyDto)));
            // Fully qualified, so this exact DTO type is the one registered.
            builder.EntitySet<global::BRADEREX.GeneralSetup.BL.OData.DTO.AccountDtoWithExtenders>(EdmModelBuilder.GetConventionEntitySetName(typeof(global::BRADEREX.GeneralSetup.BL.OData.DTO.AccountDtoWithExtenders)));
        }

        private static void ConfigureBankBranchContact(EntityTypeConfiguration<BankBranchContact> configuration)
        {
            configuration.Ignore(e => e.Contact);
        }

        private static void ConfigureBankBranch(EntityTypeConfiguration<BankBranch> configuration)
        {
            configuration.Ignore(e => e.Addresses);
            configuration.Ignore(e => e.Identifiers);
            configuration.Ignore(e => e.NetAddresses);
        }

        /// <summary>
        /// Company loses its files, addresses, contact, identifiers and net addresses, which is
        /// more than BankBranch loses.
        /// </summary>
        private static void ConfigureCompany(EntityTypeConfiguration<Company> configuration)
        {
            configuration.Ignore(e => e.Files);
            configuration.Ignore(e => e.Addresses);
            configuration.Ignore(e => e.Contact);
            configuration.Ignore(e => e.Identifiers);
            configuration.Ignore(e => e.NetAddresses);
        }
    }
}
