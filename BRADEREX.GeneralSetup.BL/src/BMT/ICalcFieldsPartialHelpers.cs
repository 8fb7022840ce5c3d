/*
 * Declares a base contract that links an entity to an account, a bank and a bank branch, and two
 * extensions that add either a company or a country. The account type must be a long-keyed
 * versioned entity extender.
 */
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    public interface IBMTEntity<TAccount> where TAccount : EntityVersioned<long>, IEntityExtender
    {
        TAccount Account { get; set; }
        Bank Bank { get; set; }
        BankBranch BankBranch { get; set; }
    }

    public interface IBMTWithCompany<TAccount> : IBMTEntity<TAccount> where TAccount : EntityVersioned<long>, IEntityExtender
    {
        Company Company { get; set; }
    }

    public interface IBMTWithCountry<TAccount> : IBMTEntity<TAccount> where TAccount : EntityVersioned<long>, IEntityExtender
    {
        Country Country { get; set; }
    }
}
