/*
 * Validation is inherited entirely from the generic base, typed with the view model, entity and
 * flow.
 */
namespace BRADEREX.Cash.Web.Models {
    using BL = BRADEREX.Cash.BL.Data;
    using Web;

    public class BankTransactionValidator: BL.BankTransactionValidatorBase<BankTransactionVM, BL.BankTransaction, BL.RcnBnkFlow2Bnk>
    {
	   
    }
}
