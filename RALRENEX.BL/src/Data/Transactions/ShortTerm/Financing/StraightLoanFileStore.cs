/*
 * Declares the attachment entity behind StraightLoan.Files, with its NHibernate map and validator.
 * Its behaviour comes from BaseFileStore and the matching map and validator bases. The only local
 * settings are the table name and the primary key column, which the map constructor sets after the
 * base constructor has run.
 */
using AutoMapper;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions.ShortTerm.Financing
{
#pragma warning disable SA1649,CA1724,SA1201
    [DisplayResourceAttribute( typeof( BRADEREX.GeneralSetup.BL.SR ))]
    [DisplayEntityNameAttribute( "StraightLoanFileStore", typeof( SR ) )]
    [ClassIdAttribute("73620F4D-D06F-4830-92C3-14417E94626E")]
    public class StraightLoanFileStore : BaseFileStore<StraightLoan>
    {
    }
#pragma warning restore SA1649,CA1724,SA1201
    #region NHibernate Map
#pragma warning disable SA1402 // File may only contain a single class
    public class StraightLoanFileStoreNhibMap : BaseFileStoreNhibMap<StraightLoanFileStore, StraightLoan>
    {
        public StraightLoanFileStoreNhibMap() :
            base()
        {
            // The table and key column names are given as literals through MappingConvention, so
            // renaming either one means changing these lines.
            MappingConvention.TableName<StraightLoanFileStore>( this, "SL_FILESTORE" );
            MappingConvention.TablePKColName<StraightLoanFileStore>( this, "SL_FILES_ID" );
        }
    }
#pragma warning restore SA1402 // File may only contain a single class
#endregion

#pragma warning disable SA1402 // File may only contain a single class
    public class StraightLoanFileStoreValidator : BaseFileStoreValidator<StraightLoanFileStore>
    {
    }
#pragma warning restore SA1402 // File may only contain a single class
}
