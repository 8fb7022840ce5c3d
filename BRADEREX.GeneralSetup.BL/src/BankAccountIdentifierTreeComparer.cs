/*
 * Provides an abstract base comparer for bank-account identifier trees. Its Init builds one sort
 * group over the identifier's group, type, Main flag, Value, ValueNoCS, CSIban and CSNational. It
 * then registers that group through AddBeforeOtherGroup, ahead of the other groups.
 */
using MiroLin.Tech.BL.EntityTree;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public abstract class BankAccountIdentifierTreeComparer<TRealType, TAccount> : EntityTreeComparer<TRealType>
        where TRealType : BankAccountIdentifierBase<TRealType, TAccount>
        where TAccount : AccountBase, IRealAccount
    {
        protected override void Init()
        {
            //first group - prefix them
            var prefixSortGroup = new EntityTreeSortGroup<TRealType>();
            prefixSortGroup.AddProperty(e => e.IdentifierGroup);
            prefixSortGroup.AddProperty(e => e.IdentifierType);

            // The properties are added in this order, starting with IdentifierGroup and
            // IdentifierType.
            prefixSortGroup.AddProperty(e => e.Main);
            prefixSortGroup.AddProperty(e => e.Value);
            prefixSortGroup.AddProperty(e => e.ValueNoCS);
            prefixSortGroup.AddProperty(e => e.CSIban);
            prefixSortGroup.AddProperty(e => e.CSNational);

            // Registering through AddBeforeOtherGroup places this prefix group before any group
            // added in the usual way.
            AddBeforeOtherGroup(prefixSortGroup);
        }
    }
}
