/*
 * Full-text container for AccountBalanceGl that declares no fields of its own.
 */
using MiroLin.Tech.BL.FullText;
namespace BRADEREX.Reconciliation.BL.Data
{
    public class AccountBalanceGlFTFields : FullTextFieldsContainer<AccountBalanceGl>
    {
        public AccountBalanceGlFTFields()
        {
        }
    }
}
