using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Reporting;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    ///   The NHibernate class mapping for <see cref="BankAccountAnalysisRptFilter" />.
    /// </summary>
    public class BankAccountAnalysisRptFilterNhibMap : IntervalDateReportFilterNhibMap<BankAccountAnalysisRptFilter, Account2Cash, BankAccountAnalysisRptRights>
    {
        /// <summary>
        ///   The table name.
        /// </summary>
        public const string TABLE_NAME = "RPT_BA_F";
        /// <summary>
        ///   Initializes a new instance of the <see cref="BankAccountAnalysisRptFilterNhibMap" />-class.
        /// </summary>
        public BankAccountAnalysisRptFilterNhibMap() : base( TABLE_NAME )
        {
            // Each selection set gets its own link table so banks, companies and currencies are
            // stored as many-to-many references to existing rows, never as owned copies.
            this.TableName( x => x.Banks, "RPT_BA_F_2_BNK" );
            Set( x => x.Banks, _ => { }, map => map.ManyToMany() );

            this.TableName( x => x.Companies, "RPT_BA_F_2_CMP" );
            Set( x => x.Companies, _ => { }, map => map.ManyToMany() );

            // Renaming any of these link tables breaks loading of filters already saved.
            this.TableName( x => x.Currencies, "RPT_BA_F_2_CCY" );
            Set( x => x.Currencies, _ => { }, map => map.ManyToMany() );
        }
    }
}
