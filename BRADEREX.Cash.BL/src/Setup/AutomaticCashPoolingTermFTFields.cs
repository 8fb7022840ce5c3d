/*
 * Declares an empty full-text fields container for AutomaticCashPoolingTerm, so cash pooling terms
 * get only the full-text field set the generic base supplies.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermFTFields : FullTextFieldsContainer<AutomaticCashPoolingTerm>
    {
    }
}
