/*
 * Interco account set cleared when the flows type is Company.
 */
namespace RALRENEX.BL.Data.Transactions
{
    public class TrnIntercoAccountsCntrp : CommonAccountsStructure
    {
    }
}
