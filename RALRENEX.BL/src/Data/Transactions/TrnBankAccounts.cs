/*
 * Bank account set for a transaction, with its base's seven slots.
 */
namespace RALRENEX.BL.Data.Transactions
{
    public class TrnBankAccounts : CommonAccountsStructure
    {
    }
}
