/*
 * Provides a non-mapped AccAuth subclass for batch updates. Its constructor pre-fills
 * OperationType and Delegatee with fresh objects, and its Delegations set is created on first
 * read.
 */
namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    using BRADEREX.AccAuthorization.BL;
    using BRADEREX.AccAuthorization.BL.Setup;
    using BRADEREX.AccAuthorization.BL.Delegation;
    using MiroLin.BL.Localization;
    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Collections.Generic;

    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(BL.SR), typeof(Web.SR))]
    [NonMapped]
    public class AccAuthBatchUpdator : BRADEREX.AccAuthorization.BL.Delegation.AccAuth
    {
        private ISet<AccAuth> _types;

        public AccAuthBatchUpdator()
        {
            OperationType = new AccountOperationType();
            Delegatee = new Employee2Auth();
        }

        public ISet<AccAuth> Delegations
        {
            // The getter creates an empty HashSet on first read. If the setter stores null, the
            // next read replaces it with a new empty set, so readers never get null.
            get { return _types ?? (_types = new HashSet<AccAuth>()); }
            set { _types = value; }
        }
    }
}
