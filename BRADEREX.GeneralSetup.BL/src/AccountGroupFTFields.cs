/*
 * A full-text fields container for AccountGroup, declaring no fields of its own.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountGroupFTFields : FullTextFieldsContainer<AccountGroup>
    {
    }
}
