/*
 * Builds the rows of a cash-flow grid for one code entity type, where a semicolon-separated key
 * carries an account parameter followed by one grouping value per drill-down level. PrepareData
 * first sets up balance impacts for the accounts over a date range, then rates and raw data; the
 * key-based queries then turn a key and level into child rows, totals, cash-flow ids or the
 * matching code. Child rows come either from the lazily cached code list or from in-memory raw
 * rows, depending on a constructor flag. Only Status groupings produce child rows here, while Code
 * groupings only narrow code queries.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CPW
{
    /// <summary>
    /// Subclasses supply the code filter for cash flows, the direction of a set of codes and the
    /// category table metadata used in the SQL join.
    /// </summary>
    public abstract class BaseCashDataLoader<TCode, TCodeId> : BaseDataLoader<CashFlowStatus>, ICashDataLoader
        where TCode : EntityVersioned<TCodeId>, IEntityWithCode where TCodeId : IEquatable<TCodeId>
    {
        /// <summary>
        /// Separator placed between a code and its description when both are shown.
        /// </summary>
        protected const string CODE_DESCR_SEPARATOR = @" - ";

        /// <summary>
        /// When true, child groups are built from the code list rather than from raw rows, so every
        /// configured status appears even with no data.
        /// </summary>
        private readonly bool _groupByCodes;
        /// <summary>
        /// Alias given to the category table in the join built by GetCodeSQLJoin and reported as
        /// the direction table alias.
        /// </summary>
        protected const string CATEGORY_ALIAS = @"FCT";

        protected bool _showCodeDescription { get; }

        /// <summary>
        /// Filled on first access of CodesList and then reused for the loader's lifetime, so the
        /// code repository is queried at most once.
        /// </summary>
        private List<TCode>? _lazyCodes;

        protected IList<TCode> CodesList => _lazyCodes ?? ( _lazyCodes = GetCodesImpl().ToList() );

        protected BaseCashDataLoader( BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr )
            :
            base( config )
        {
            _groupByCodes = loadAllRows;
            _showCodeDescription = showCodeDescr;

            // Marks the impact entity type that the base loader works with for this family of
            // loaders.
            ImpactType = typeof( CashFlowBalanceImpactI );
        }

        public abstract CashGridDataItem GetInitialData( string key, TrxDirection direction,
                                                         IReadOnlyList<string> codes,
                                                         bool                  onlyHeader );

        public override void PrepareImapactsForCube( DateTime fromDate, DateTime toDate )
        {
            // Resolves the balance repository from the container at each call rather than holding
            // it.
            var impactRepo = IocContainer.Get<IAccountCfBalanceRepository>();

            impactRepo.PrepareImapactsForCube( GetBalType(), Accounts.Select( x => x.Id ), fromDate, toDate, false,
                                               null );
        }

        /// <summary>
        /// Runs three steps in a fixed order: impacts for the date range, then rates, then raw
        /// data.
        /// </summary>
        public virtual void PrepareData( DateTime fromDate, DateTime toDate )
        {
            PrepareImapactsForCube( fromDate, toDate );
            PrepareRates();
            LoadRawData();
        }

        /// <summary>
        /// The key is not used here; with no accounts the result is a single zero so callers still
        /// receive one value.
        /// </summary>
        public virtual IReadOnlyList<decimal> GetInitialBalance( string key, bool loadFull )
        {
            return Accounts.Count == 0 ? new decimal[1] : GetTotalAgr( loadFull );
        }

        /// <summary>
        /// Returns one row per child group at the next level, e.g. key "A;Posted" at level 1 yields
        /// rows for groups found under status Posted.
        /// </summary>
        public virtual IReadOnlyList<CashGridDataItem> GetDataByKey( string key, int level,
                                                                     IReadOnlyList<string> codes,
                                                                     bool                  onlyHeader )
        {
            if ( key == null )
                throw new ArgumentNullException( nameof( key ) );

            // keys[0] is the account parameter; the remaining entries are grouping values, one per
            // level already drilled into.
            var keys = key.Split( ';' );
            var res = new List<CashGridDataItem>();

            foreach ( var flowsGroup in GetFlowsGroups( keys, level, codes ) )
            {
                // Totals for each row are computed one level deeper, with the row's own code
                // appended to the grouping path, and the debit flag taken from the group's
                // direction; header-only rows get zeros sized to Columns. The base
                // UseDefaultDirection always returns true, so rows show Credit unless a subclass
                // overrides it.
                res.Add( new CashGridDataItem
                {
                    Code = flowsGroup.Code,
                    Name = flowsGroup.Name,

                    Totals = onlyHeader
                                 ? new decimal[Columns.Count]
                                 : GetTotalByCodesByGroupings(
                                                              codes, keys[0], level + 1,
                                                              keys.Skip( 1 ).Concat( new[] { flowsGroup.Code } )
                                                                  .ToArray(),
                                                              flowsGroup.Direction == TrxDirection.Debit ),

                    Direction = UseDefaultDirection( key, level + 1 ) ? TrxDirection.Credit : flowsGroup.Direction
                } );
            }

            return res;
        }

        /// <summary>
        /// Collects the ids of matching cash flows from the repository for a single grid period.
        /// </summary>
        public virtual IReadOnlyList<long> GetIdsByKey( ICashGridPeriod date, string key, int level,
                                                        IReadOnlyList<string> codes )
        {
            if ( key == null )
                throw new ArgumentNullException( nameof( key ) );

            var keys = key.Split( ';' );
            var source = IocContainer.Get<IRepository<CashFlow, long>>();
            // The base account filter ignores both the period and the parameter and keeps flows of
            // every loaded account.
            var q = GetFilteredByAcc( source.Queryable, date, keys[0] );
            q = GetFilteredByDateAndStatus( q, date );
            q = GetFilteredByCodes( q, codes );
            // Grouping values start after the account parameter, so "A;Posted" with level 1
            // filters on "Posted".
            q = GetFilteredByGroupings( q, level, keys.Skip( 1 ).ToArray() );

            return q.Select( c => c.Id ).ToList();
        }

        /// <summary>
        /// Unlike GetDataByKey, the totals are taken at the given level itself and always with the
        /// debit flag off.
        /// </summary>
        public virtual IReadOnlyList<decimal> GetAmountsByKey( string key, int level,
                                                               IReadOnlyList<string> codes )
        {
            if ( key == null )
                throw new ArgumentNullException( nameof( key ) );


            var keys = key.Split( ';' );
            var res = GetTotalByCodesByGroupings( codes, keys[0], level, keys.Skip( 1 ).ToArray(), false );

            return res;
        }

        /// <summary>
        /// Walks the key to find the status and returns the first cached code that passes the code
        /// list and any Code groupings on the path, or null when none matches.
        /// </summary>
        public virtual IEntityWithCode? GetCodeByKey( string key, int level,
                                                      IReadOnlyList<string> codes, out CashFlowStatus status )
        {
            // Stays at the default status unless a Status grouping appears within the first level
            // entries of the key.
            status = CashFlow.DefaultStatus;
            // A null or empty key means no grouping values, so only the code list filter applies.
            var keys = !string.IsNullOrEmpty( key ) ? key.Split( ';' ).Skip( 1 ).ToArray() : Array.Empty<string>();
            int lvl = level;
            // Bounded by level, the grouping count and the key length, so short keys never index
            // past the end; when several Status groupings occur, the last one wins.
            for ( var i = 0; i < lvl && (i < Groupings.Count && i < keys.Length); i++ )
            {
                var param = keys[i];
                var grouping = Groupings[i];

                if ( grouping.Type == CashGridGroupingType.Status )
                    status = FastEnum.Parse<CashFlowStatus>( param );
            }

            var q = CodesList.AsQueryable();
            q = GetFilteredByCodes( q, codes );
            q = GetFilteredByGroupings( q, lvl, keys );

            return q.FirstOrDefault();
        }

        protected virtual IQueryable<CashFlow> GetFilteredByAcc( IQueryable<CashFlow> q, ICashGridPeriod date,
                                                                 string param )
        {
            long[] accIds = Accounts.Select( a => a.Id ).ToArray();
            return q.Where( c => accIds.Contains( c.Account.Id ) );
        }

        /// <summary>
        /// Keeps flows in the period on the value date or the transaction date, depending on
        /// DateType, and in one of the loader's statuses.
        /// </summary>
        protected IQueryable<CashFlow> GetFilteredByDateAndStatus( IQueryable<CashFlow> q, ICashGridPeriod date )
        {
            if ( date == null )
                throw new ArgumentNullException( nameof( date ) );

            // Copied to locals so the query expressions capture plain date values instead of calls
            // on the period object.
            var startDate = date.StartDate;
            var endDate = date.EndDate;

            // A day step matches the start date exactly; any other step uses an inclusive range,
            // e.g. 1 to 31 March keeps both end days.
            q = DateType == CashDateType.Value ?
                    date.Step == CashDateStep.Day
                        ? q.Where( c => c.ValueDate == startDate )
                        : q.Where( c => c.ValueDate >= startDate && c.ValueDate <= endDate ) :
                    date.Step == CashDateStep.Day
                        ? q.Where( c => c.TrnDate == startDate )
                        : q.Where( c => c.TrnDate >= startDate && c.TrnDate <= endDate );

            q = q.Where( c => Statuses.Contains( c.Status ) );

            return q;
        }

        /// <summary>
        /// Applies one filter per level from the grouping values, which must hold at least
        /// groupingLevel entries.
        /// </summary>
        protected IQueryable<CashFlow> GetFilteredByGroupings( IQueryable<CashFlow> q, int groupingLevel,
                                                               string[] groupingKeys )
        {
            if ( groupingKeys == null )
                throw new ArgumentNullException( nameof( groupingKeys ) );

            for ( var i = 0; i < groupingLevel; i++ )
            {
                var param = groupingKeys[i];
                // A level beyond the configured groupings passes null, which the base
                // GetFilteredByGrouping rejects with ArgumentNullException.
                var grouping = i >= Groupings.Count ? null : Groupings[i];
                q = GetFilteredByGrouping( q, grouping, param );
            }

            return q;
        }

        protected virtual IQueryable<CashFlow> GetFilteredByGrouping( IQueryable<CashFlow> q,
                                                                      CashGridGrouping grouping, string param )
        {
            if ( grouping == null )
                throw new ArgumentNullException( nameof( grouping ) );

            // Only Status groupings narrow cash flows here; other grouping types leave the query
            // as is, and the status text must parse as a CashFlowStatus.
            if ( grouping.Type != CashGridGroupingType.Status )
                return q;

            var status = FastEnum.Parse<CashFlowStatus>( param );

            return q.Where( c => c.Status == status );
        }

        protected abstract IQueryable<CashFlow> GetFilteredByCodes( IQueryable<CashFlow> q,
                                                                    IReadOnlyList<string> codes );

        /// <summary>
        /// Loads only the codes named in the loader's Codes collection.
        /// </summary>
        protected virtual IQueryable<TCode> GetCodesImpl()
        {
            return IocContainer.Get<IRepository<TCode, TCodeId>>().Queryable
                               .Where( c => Codes.Contains( c.Code ) )
                               .NCacheable();
        }

        /// <summary>
        /// Keeps codes whose Code is in the requested list; an empty list keeps none.
        /// </summary>
        protected virtual IQueryable<TCode> GetFilteredByCodes( IQueryable<TCode> q,
                                                                IReadOnlyList<string> codes )
        {
            return q.Where( c => codes.Contains( c.Code ) );
        }

        /// <summary>
        /// Same walk as the cash-flow version, but bounded by the grouping count and key length as
        /// well, so extra levels are skipped instead of failing.
        /// </summary>
        protected IQueryable<TCode> GetFilteredByGroupings( IQueryable<TCode> q, int groupingLevel,
                                                            string[] groupingKeys )
        {
            if ( groupingKeys == null )
                throw new ArgumentNullException( nameof( groupingKeys ) );

            for ( var i = 0; i < groupingLevel && (i < Groupings.Count && i < groupingKeys.Length); i++ )
            {
                var param = groupingKeys[i];
                var grouping = Groupings[i];
                q = GetFilteredByGrouping( q, grouping, param );
            }

            return q;
        }

        /// <summary>
        /// Only Code groupings narrow codes, by exact match on the key value; Status groupings pass
        /// every code through.
        /// </summary>
        protected virtual IQueryable<TCode> GetFilteredByGrouping( IQueryable<TCode> q,
                                                                   CashGridGrouping grouping, string param )
        {
            if ( grouping == null )
                throw new ArgumentNullException( nameof( grouping ) );

            if ( grouping.Type != CashGridGroupingType.Code )
                return q;

            return q.Where( c => c.Code == param );
        }

        /// <summary>
        /// Picks the grouping of the next level down; it is null past the last configured grouping,
        /// and both builders then throw.
        /// </summary>
        private IReadOnlyList<CashFlowsGroup> GetFlowsGroups( string[] keys, int groupingLevel,
                                                              IReadOnlyList<string> codes )
        {
            var grouping = groupingLevel >= Groupings.Count ? null : Groupings[groupingLevel];
            if ( _groupByCodes )
            {
                var q = GetFilteredByCodes( CodesList.AsQueryable(), codes );
                q = GetFilteredByGroupings( q, groupingLevel, keys.Skip( 1 ).ToArray() );

                return GetFlowsGroupsByGrouping( q, grouping, codes );
            }
            else
            {
                // Zero-amount rows are dropped so statuses with no movement produce no child row.
                var q = GetFilteredByCodes( RawData.AsQueryable().Where( x => x.Amount != 0 ), codes );
                q = GetFilteredByParam( q, keys[0] );
                q = GetFilteredByGroupings( q, groupingLevel, keys.Skip( 1 ).ToArray() );

                return GetFlowsGroupsByGrouping( q, grouping );
            }
        }

        /// <summary>
        /// Builds one group per status present in the rows, ordered by status value, using the enum
        /// text as code and its localized caption as name.
        /// </summary>
        protected virtual IReadOnlyList<CashFlowsGroup> GetFlowsGroupsByGrouping(
            IEnumerable<CashGridRawData<CashFlowStatus>> q, CashGridGrouping grouping )
        {
            if ( grouping == null )
                throw new ArgumentNullException( nameof( grouping ) );

            var res = new List<CashFlowsGroup>();
            if ( grouping.Type != CashGridGroupingType.Status )
                return res;

            foreach ( var group in q.OrderBy( f => f.Status ).GroupBy( f => f.Status ) )
            {
                res.Add( new CashFlowsGroup( group.Key.ToStringEnum(),
                                             LocalizationHelper.GetEnumElementCaption( group.Key ),
                                             GetDirectionOfFlowsGroupedByStatus( group.AsQueryable() ) ) );
            }

            return res;
        }

        /// <summary>
        /// Takes the direction of the first row in the group, so mixed directions within one status
        /// are not reconciled.
        /// </summary>
        protected virtual TrxDirection GetDirectionOfFlowsGroupedByStatus(
            IQueryable<CashGridRawData<CashFlowStatus>> group )
        {
            return group.First().Direction;
        }

        /// <summary>
        /// Builds one group per configured status whether or not any data exists, all sharing the
        /// direction computed from the whole filtered code set.
        /// </summary>
        protected virtual IReadOnlyList<CashFlowsGroup> GetFlowsGroupsByGrouping( IQueryable<TCode> q,
                                                                                  CashGridGrouping
                                                                                      grouping,
                                                                                  IReadOnlyList<
                                                                                      string> codes )
        {
            if ( grouping == null )
                throw new ArgumentNullException( nameof( grouping ) );

            var res = new List<CashFlowsGroup>();
            if ( grouping.Type != CashGridGroupingType.Status )
                return res;

            foreach ( var status in Statuses )
            {
                res.Add( new CashFlowsGroup( status.ToStringEnum(), LocalizationHelper.GetEnumElementCaption( status ),
                                             GetDirectionOfFlowsGroupedByStatus( q ) ) );
            }

            return res;
        }

        /// <summary>
        /// Delegates to the subclass's direction rule for a set of codes.
        /// </summary>
        protected virtual TrxDirection GetDirectionOfFlowsGroupedByStatus( IQueryable<TCode> group )
        {
            return GetCodeDirection( group );
        }

        protected override string GetDirectionTableAlias()
        {
            return CATEGORY_ALIAS;
        }

        /// <summary>
        /// Value type describing one child row; equality compares Code and Name ordinally together
        /// with Direction.
        /// </summary>
        protected readonly struct CashFlowsGroup : IEquatable<CashFlowsGroup>
        {
            public CashFlowsGroup( string code, string name, TrxDirection direction )
            {
                Code = code;
                Name = name;
                Direction = direction;
            }

            public string Code { get; }
            public string Name { get; }
            public TrxDirection Direction { get; }

            public override bool Equals( object obj )
            {
                return obj is CashFlowsGroup group && Equals( group );
            }

            public bool Equals( CashFlowsGroup other )
            {
                return string.CompareOrdinal( Code, other.Code ) == 0 &&
                       string.CompareOrdinal( Name, other.Name ) == 0 && Direction == other.Direction;
            }

            /// <summary>
            /// XOR of the three hashes keeps equal groups hashing alike, as Equals requires.
            /// </summary>
            public override int GetHashCode()
            {
                return Code.GetHashCode() ^ Name.GetHashCode() ^ ( ( byte )Direction ).GetHashCode();
            }

            public static bool operator ==( CashFlowsGroup left, CashFlowsGroup right )
            {
                return left.Equals( right );
            }

            public static bool operator !=( CashFlowsGroup left, CashFlowsGroup right )
            {
                return !( left == right );
            }
        }

        /// <summary>
        /// Chooses among four balance types: DateType selects value or transaction dates, and a
        /// FlowCode type selects flow, any other type budget, e.g. Value with FlowCode gives
        /// ValueFlow.
        /// </summary>
        protected BalTypeCashCf GetBalType()
        {
            if ( DateType == CashDateType.Value )
            {
                return typeof( TCode ) == typeof( FlowCode )
                           ? BalTypeCashCf.ValueFlow
                           : BalTypeCashCf.ValueBudget;
            }

            return typeof( TCode ) == typeof( FlowCode )
                       ? BalTypeCashCf.TransFlow
                       : BalTypeCashCf.TransBudget;
        }

        protected abstract TrxDirection GetCodeDirection( IQueryable<TCode> q );

        /// <summary>
        /// Produces "LEFT JOIN &lt;category table&gt; FCT ON FCD.&lt;pk&gt; = FCT.&lt;pk&gt;", so
        /// the code table aliased FCD must have a column named like the category's primary key.
        /// </summary>
        protected override string GetCodeSQLJoin()
        {
            var metadata = GetCodeCategoryMetadata();
            return "LEFT JOIN " + metadata.TableName + " " + CATEGORY_ALIAS + " ON FCD." +
                   metadata.PKName + " = " + CATEGORY_ALIAS + "." + metadata.PKName;
        }

        protected abstract EntityMapMetaData GetCodeCategoryMetadata();


        /// <summary>
        /// Metadata comes from TCode itself, while the category metadata comes from the subclass.
        /// </summary>
        protected override EntityMapMetaData GetCodeMetadata()
        {
            return EntityMetaDataManager.EntityMetaData( typeof( TCode ) );
        }

        /// <summary>
        /// Subclasses can return false for some keys or levels to keep the group's own direction in
        /// GetDataByKey.
        /// </summary>
        protected virtual bool UseDefaultDirection( string key, int level )
        {
            return true;
        }
    }
}
