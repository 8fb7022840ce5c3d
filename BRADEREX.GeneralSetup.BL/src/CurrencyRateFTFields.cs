/*
 * Declares the CurrencyRate full-text field container with no fields added.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateFTFields : FullTextFieldsContainer<CurrencyRate>
    {
    }
}
