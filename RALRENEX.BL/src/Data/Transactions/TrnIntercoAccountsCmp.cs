/*
 * Interco account set cleared when the flows type is Counterparty.
 */
namespace RALRENEX.BL.Data.Transactions
{
    public class TrnIntercoAccountsCmp : CommonAccountsStructure
    {
    }
}
