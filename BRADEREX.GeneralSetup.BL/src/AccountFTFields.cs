/*
 * Declares the Account full-text field container; its constructor adds no fields of its own.
 */
namespace BRADEREX.GeneralSetup.BL
{
    public class AccountFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<Account>
    {
        #region Constructors

        public AccountFTFields()
        {
        }

        #endregion
    }
}
