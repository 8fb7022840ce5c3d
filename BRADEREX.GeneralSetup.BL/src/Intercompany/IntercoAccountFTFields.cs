/*
 * Declares an empty full-text field container for IntercoAccount, which relies on the base class
 * alone.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{
    public class IntercoAccountFTFields : FullTextFieldsContainer<IntercoAccount>
    {

    }
}
