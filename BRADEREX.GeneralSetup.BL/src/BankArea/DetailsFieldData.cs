/*
 * Calculated-field data pairing an integer Flag with a dictionary from long keys to lists of
 * strings.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class DetailsFieldData : ICalcFieldData
    {
        public int Flag
        {
            get;
            set;
        }


        public IDictionary<long , List<string>> Details
        {
            get;
            // Details can be replaced only from inside this assembly; other code can only read it.
            internal
                set;
        }
    }
}
