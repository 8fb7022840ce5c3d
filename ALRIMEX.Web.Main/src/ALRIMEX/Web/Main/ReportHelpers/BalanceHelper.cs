/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.ReportHelpers
{
    public class BalanceHelper
    {
        #region Constructor

        public BalanceHelper() { }

        #endregion
    }
}
