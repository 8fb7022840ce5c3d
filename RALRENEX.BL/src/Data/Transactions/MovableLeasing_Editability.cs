/*
 * Declares MovableLeasing_Editability, which adds nothing to its generic transaction base class.
 */
using MiroLin.Tools;


namespace RALRENEX.BL.Data.Transactions
{
    public class MovableLeasing_Editability : BaseTransactionDI_Editability<MovableLeasing>
    {

    }
}
