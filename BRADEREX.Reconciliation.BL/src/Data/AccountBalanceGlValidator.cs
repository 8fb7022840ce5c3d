/*
 * Validator for AccountBalanceGl that relies wholly on the generic base validator, typed with the
 * GL account and statement types.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using Castle.Windsor;

namespace BRADEREX.Reconciliation.BL.Data {
    public class AccountBalanceGlValidator : AccountBalanceBaseRecValidator<AccountBalanceGl, GlAccount2Rec, GlAccount, GlStatement> {

        public AccountBalanceGlValidator() {
            
        }
    }
}
