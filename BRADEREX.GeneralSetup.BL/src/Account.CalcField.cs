/*
 * Carries calculated-field data as an integer Flag and a dictionary of strings keyed by long
 * identifiers.
 */
#region using

using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    public class IdentifiersFieldData : ICalcFieldData
    {
        #region Public properties

        public int Flag { get; set; }

        public IDictionary<long, string> Identifiers { get; set; }

        #endregion
    }
}
