/*
 * Holds one settable integer Flag, passed around as ICalcFieldData.
 */
namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    using MiroLin.Tech.BL.CalcFields;

    public class TrnFieldData : ICalcFieldData
    {
        #region Properties

        public int Flag { get; set; }

        #endregion
    }
}
