/*
 * Maps a flat-fee type to a table named from the caller's prefix plus "_FS". It passes the quote
 * display fields and IsActual to NotMapped.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MiroLin.BL;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    public class FeeBaseNhibMap<T, TOwner> :
        ClassMapping<T>
        where T : FlatFeeBase<TOwner>
        where TOwner : IEntity
    {
        public FeeBaseNhibMap(string tablePrefix)
        {
            // A prefix of "TRN" gives the table TRN_FS, and an empty prefix gives just _FS.
            string tableName = tablePrefix + "_FS";
            this.TableName(tableName);

            this.NotMapped((T x) => x.RateQuote);
            this.NotMapped((T x) => x.RateDirection);
            this.NotMapped((T x) => x.RateDate);
            this.NotMapped((T x) => x.SpotRate);
            this.NotMapped((T x) => x.IsActual);
        }
    }
}
