/*
 * Builds a Kendo spreadsheet of cash data for one grid structure and filter, and answers the
 * client page's follow-up queries about single cells. Init reads the structure and filter,
 * computes the periods that become data columns and picks a data loader; IsVisible then checks the
 * setup and records the first problem it finds. BindColumnsDynamic must run before
 * BindRowsDynamic, because it fills the per-period backgrounds that every row builder reads. The
 * row builders in turn fill the merged ranges, hidden rows, per-row operators, client data and
 * data start and end rows that the getters return. Totals are written as spreadsheet formulas made
 * of A1 references to earlier rows, each signed by that row's operator, while the Remote Client
 * methods map a sheet column and a semicolon-joined row key back to grouping levels, periods and
 * accounts.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Settings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using Kendo.Mvc.UI.Fluent;
using Newtonsoft.Json;
using ALRIMEX.Web.Main;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    /// <summary>
    /// Holds the whole state of one render. After Init the lists are only appended to, so binding
    /// rows a second time on the same instance would shift the row-indexed operator list against
    /// the new row indexes.
    /// </summary>
    public class CashGridModel
    {
        #region CONSTANTS

        /// <summary>
        /// Colours written into cell styles. COLOR_START_END is the background of the style from
        /// GetTotalsStyle, COLOR_CHANGED marks ambiguous limit cells, and COLOR_BORDER is used by
        /// both border builders.
        /// </summary>
        private const string COLOR_TEXT = "#232425";
        private const string COLOR_START_END = "#d9f1fa";
        private const string COLOR_CHANGED = "#ec8959";
        private const string COLOR_BORDER = "#ccc";

        /// <summary>
        /// Exposed to the page in lower case through GetVerticalAlign.
        /// </summary>
        protected const SpreadsheetVerticalAlign DATA_VERTICAL_ALIGN = SpreadsheetVerticalAlign.Middle;
        protected const SpreadsheetTextAlign DATA_ALIGN = SpreadsheetTextAlign.Right;
        #endregion

        #region VARIABLES

        /// <summary>
        /// Excel-style number formats built in Init from the decimal count. Totals use the same
        /// pattern as data cells, and percent is used only when a totals row asks for it.
        /// </summary>
        protected string _decimalFormat;
        protected string _totalsFormat;
        protected string _percentFormat;

        /// <summary>
        /// A1 ranges such as "A5:C5", one per row: the label block of each row, plus the filter
        /// text span on the filter row.
        /// </summary>
        protected IList<string> _mergedCells;
        /// <summary>
        /// Zero-based sheet rows of the first and last data rows. They are set only while rows are
        /// bound, so they read 0 until BindRowsDynamic has run.
        /// </summary>
        protected int _dataStartRow; //dynamic
        protected int _dataEndRow; //dynamic
        /// <summary>
        /// One entry per sheet row, indexed by row number. Every method that adds a row adds
        /// exactly one operator, so GetEndRowsRange can look up the sign of any earlier row by its
        /// index.
        /// </summary>
        protected IList<string> _rowOperators;
        /// <summary>
        /// Zero-based indexes of rows the page should hide: the filter row, tech rows, preloaded
        /// child rows and account rows when the structure asks for it.
        /// </summary>
        protected IList<int> _hiddenRows;
        /// <summary>
        /// One entry per period column, left null unless BindColumnsDynamic sets a holiday or
        /// current-day colour. When set, it overrides the style background of every data cell in
        /// that column.
        /// </summary>
        protected string[] _columnsBackground;

        /// <summary>
        /// Child rows preloaded for collapsed rows, keyed by row key, and serialised by
        /// GetGridDataJSON.
        /// </summary>
        protected IList<CashGridData> _data;
        protected CashGridStructure _structure;
        protected CashQFModel _qf;
        protected IList<ICashGridPeriod> _columns;
        /// <summary>
        /// Values of the structure rows typed as Code. These are the codes passed to the loader and
        /// returned by GetStrucCodes in balance view.
        /// </summary>
        protected IReadOnlyList<string> _strucCodes;
        /// <summary>
        /// Top-level nodes of the structure tree. AddRows walks them in order to lay out the grid,
        /// and GetStrucCodes matches a key's first segment against their values.
        /// </summary>
        protected IList<ITreeViewNode> _strucRows;
        protected IList<CashGridGrouping> _groupings;
        protected IList<CashGridAccountsGrouping> _accGroupings;
        /// <summary>
        /// Structure rows that each account block repeats in balance view. Every account or group
        /// block gets one sheet row per entry, and the formulas depend on that count.
        /// </summary>
        protected IList<CashTreeNode> _balanceRows;
       
        /// <summary>
        /// Window handed to PrepareData by every loading entry point. It always begins one day
        /// before the first shown date.
        /// </summary>
        protected DateTime _cubeFromDate;
        protected DateTime _cubeToDate;
        protected ICashDataLoader _dataLoader;
        protected ICurrencyRateProvider _rateProvider;
        /// <summary>
        /// Decimal places used in the formats and passed to the loader config.
        /// </summary>
        protected int _decimalsNumber;
        protected const bool _isFormulaEditable = false;
        /// <summary>
        /// Set by IsVisible and read by GetErrorMessage. It also receives the out value of the
        /// initial balance check, whatever that check returns.
        /// </summary>
        protected string ErrorMessage;
        private bool _dataEditable;
        #endregion

        #region Properties
        /// <summary>
        /// Also used as the width of the narrow marker columns in BindColumnsDynamic.
        /// </summary>
        public double RowHeight { get; protected set; } = 25;

        #endregion
        #region Model Initialization

        /// <summary>
        /// Sets up dates, periods, the rate provider and the data loader from the structure and
        /// filter. When struc is null none of these is set. That includes _columns, so the
        /// period background list is then left empty. qf must not be null.
        /// </summary>
        public virtual void Init(CashGridStructure struc, CashQFModel qf, bool dataEditable = false)
        {
            _data = new List<CashGridData>();
            _structure = struc;
            // Every later step reads the filter, so a null filter is rejected before anything
            // else.
            _qf = qf ?? throw new ArgumentNullException(nameof(qf));
            _dataEditable = dataEditable;

            var currency = _qf.GetCurrency();
            // Decimals come from the selected currency, or from the user's number culture when no
            // currency is selected.
            _decimalsNumber = currency?.DecimalsNumber ??
                              UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits;

            if (_structure != null)
            {
                // Both grouping lists are sorted by Order, and that order sets the key segments
                // and the marker columns used throughout the render.
                _groupings = _structure.Groupings.OrderBy(x => x.Order).ToList();
                _accGroupings = _structure.AccountsGroupings.OrderBy(x => x.Order).ToList();
                _strucCodes = _structure.Rows.Where(r => r.Type == CashGridRowType.Code).Select(r => r.Value)
                    .ToList();
                // Builds the tree from all structure rows with no parent and keeps only its
                // top-level children, so the root itself is never rendered.
                _strucRows = CashGridStructureHelper.GetRowsTree(_structure, _structure.Rows, null, true)
                    .Children.ToList();
                _balanceRows = CashGridStructureHelper.GetBalanceRows(_strucRows);
                // Day position covers the one day ending at the report date. Its periods come from
                // the accounts, the account groupings and any group ids sent with the request, not
                // from a date range.
                if (IsDayPosition())
                {
                    _cubeToDate = _qf.GetDateImpl();
                    _cubeFromDate = _cubeToDate.AddDays(-1);
                    var gbe = GetGroupingByEntityGroupsFromQf(_accGroupings);
                    _columns = CashGridHelper.CalculatePeriods(_qf.GetAccounts(), _cubeToDate, _accGroupings, gbe);
                }
                else
                {
                    // Periods start at the from date, but the loader window starts one day
                    // earlier. For example, with from date D and to date E the periods run from D
                    // to E and the window runs from D-1 to E.
                    _cubeToDate = _qf.GetToDateImpl();
                    var fromDate = _qf.GetFromDateImpl();
                    _cubeFromDate = fromDate.AddDays(-1);
                    _columns = CashGridHelper.CalculatePeriods(fromDate, _cubeToDate, _qf.GetTimeStepImpl());
                }

                // The rate provider is built before the loader because the loader config takes it.
                _rateProvider = new CashCurrencyRateProvider(_qf.GetQP(), _qf.GetRefCurrency(), currency,
                    _qf.GetRateDateImpl());
                // Runs last because the loader config reads _columns and _rateProvider set just
                // above.
                InitDataLoader();
            }

            _mergedCells = new List<string>();
            _hiddenRows = new List<int>();
            // _columns is null when struc was null, and that gives an empty background array.
            _columnsBackground = new string[_columns?.Count ?? 0];
            _percentFormat = "0.00%";
            // Builds a thousands-separated pattern with a fixed number of decimals. Two decimals
            // give "#,0.00". Zero decimals give "#,0".
            _decimalFormat = "#,0" + (_decimalsNumber > 0 ? "." + new string('0', _decimalsNumber) : string.Empty);
            _totalsFormat = _decimalFormat;

            _rowOperators = new List<string>();
        }

        /// <summary>
        /// For each of the AccountGroup, BankGroup and CompanyGroup account groupings present,
        /// collects the comma-joined group ids sent with the current request. A type is left out
        /// when the request has no non-blank value for it, so the dictionary can be empty but is
        /// never null.
        /// </summary>
        private static Dictionary<CashGridAccountsGroupingType, string> GetGroupingByEntityGroupsFromQf(IList<CashGridAccountsGrouping> accGroupings)
        {
            var accGrTypes = accGroupings.Select(x => x.Type).ToList();
            Dictionary<CashGridAccountsGroupingType,string> groupingByEntityGroups = new Dictionary<CashGridAccountsGroupingType, string>();

            if (accGrTypes.Contains(CashGridAccountsGroupingType.AccountGroup))
            {
                var ids = GetAvailableGroupIds("AccountGroupId");
                if (!string.IsNullOrWhiteSpace(ids)) { groupingByEntityGroups.Add(CashGridAccountsGroupingType.AccountGroup, ids); }
            }
            if (accGrTypes.Contains(CashGridAccountsGroupingType.BankGroup))
            {
                var ids = GetAvailableGroupIds("BankGroupId");
                if (!string.IsNullOrWhiteSpace(ids)) { groupingByEntityGroups.Add(CashGridAccountsGroupingType.BankGroup, ids); }
            }
            if (accGrTypes.Contains(CashGridAccountsGroupingType.CompanyGroup))
            {
                var ids = GetAvailableGroupIds("CompanyGroupId");
                if (!string.IsNullOrWhiteSpace(ids)) { groupingByEntityGroups.Add(CashGridAccountsGroupingType.CompanyGroup, ids); }
            }

            return groupingByEntityGroups;
        }

        /// <summary>
        /// Looks for the "qf."-prefixed name among all request parameters first, then for the bare
        /// name among form fields. For example, values 4 and 9 give "4, 9", and null comes back
        /// when neither name is present. It reads HttpContext.Current, so it only works while a
        /// request is being handled.
        /// </summary>
        private static string GetAvailableGroupIds(string groupKey)
        {
            string[] groupsFromParams = HttpContext.Current.Request.Params.GetValues("qf." + groupKey) ?? 
                                        HttpContext.Current.Request.Form.GetValues(groupKey);

            return groupsFromParams == null ? null : string.Join(", ", groupsFromParams);
        }
        /// <summary>
        /// Chooses one of six loaders from the view type (day position, balance or cash) and the
        /// structure type (Flow or Budget). If the structure type is neither, _dataLoader stays
        /// null and every later loading call fails.
        /// </summary>
        protected virtual void InitDataLoader()
        {
            var strucCodes = _strucCodes;

            // The loader always gets SYSTECH. When the structure lacks it, it is put first, so
            // codes {A, B} become {SYSTECH, A, B}. The structure's own list is left unchanged, and
            // AddSysTech relies on that.
            if (_strucCodes.All(x => x != "SYSTECH"))
            {
                var tmp = new List<string>(_strucCodes.Count + 1) { "SYSTECH" };
                tmp.AddRange(_strucCodes);
                strucCodes = tmp;
            }

            var cfg = new BaseDataLoaderConfig<CashFlowStatus>(_qf.GetAccounts(), _columns, _qf.GetDateTypeImpl(), strucCodes, _qf.GetFlowStatusImpl(),
                _groupings, _rateProvider, _decimalsNumber, _qf.GetRateTypeImpl());
            if (IsDayPosition())
            {
                //Day Position
                if (_structure.Type == CashGridType.Flow)
                {
                    _dataLoader = new FlowDayPositionDataLoader(cfg, _qf.IsShowAllRows(), _structure.ShowCodeDescr);
                }
                else if (_structure.Type == CashGridType.Budget)
                {
                    _dataLoader = new BudgetDayPositionDataLoader(cfg, _qf.IsShowAllRows(), _structure.ShowCodeDescr);
                }
            }
            else if (IsBalance())
            {
                //Balance
                if (_structure.Type == CashGridType.Flow)
                {
                    _dataLoader = new FlowBalanceDataLoader(cfg, _qf.IsShowAllRows(), _structure.ShowCodeDescr);
                }
                else if (_structure.Type == CashGridType.Budget)
                {
                    _dataLoader = new BudgetBalanceDataLoader(cfg, _qf.IsShowAllRows(), _structure.ShowCodeDescr);
                }
            }
            else
            {
                //Cash
                if (_structure.Type == CashGridType.Flow)
                {
                    _dataLoader = new FlowCashDataLoader(cfg, _qf.IsShowAllRows(), _structure.ShowCodeDescr);
                }
                else if (_structure.Type == CashGridType.Budget)
                {
                    _dataLoader = new BudgetCashDataLoader(cfg, _qf.IsShowAllRows(), _structure.ShowCodeDescr);
                }
            }
        }

        /// <summary>
        /// True when no currency is selected. Without a currency, balance view skips the grand
        /// total and sums nothing above the account level.
        /// </summary>
        protected bool WithoutConversion()
        {
            return _qf.GetCurrency() == null;
        }

        protected bool IsDayPosition()
        {
            return _qf.GetViewTypeImpl() == CashViewType.DayPosition;
        }

        protected bool IsBalance()
        {
            return _qf.GetViewTypeImpl() == CashViewType.Balance;
        }

        /// <summary>
        /// Hook for derived models. Returning true loads every level up front and hides the child
        /// rows.
        /// </summary>
        protected virtual bool Preload() => false;

        /// <summary>
        /// Preloading counts only when expand-all is off. With expand-all, child rows are shown
        /// rather than hidden.
        /// </summary>
        protected bool PreloadAllRows() => Preload() && !_qf.ExpandAll();
        /// <summary>
        /// True only when the structure itself has no SYSTECH row and the view isn't day position.
        /// In that case the loader's tech amounts are added onto balance rows by the code below.
        /// </summary>
        protected bool AddSysTech()
        {
            return _strucCodes.All(x => x != "SYSTECH") && !IsDayPosition();
        }

        /// <summary>
        /// Always returns true, so tech amounts go through AddEndRow on BAL_END rows and are added
        /// onto column 0 of account balances.
        /// </summary>
        protected static bool AddSysTechToEnd()
        {
            return true;
        }
        #endregion Model Initialization

        #region Dataloading
        /// <summary>
        /// Number of leading marker columns. Balance view with three account groupings gets 3, and
        /// every other case gets 1.
        /// </summary>
        protected virtual int GetDataOffset() => IsBalance() && _accGroupings.Count > 1 ? _accGroupings.Count : 1;

        protected int GetGroupingsOffset() => _groupings.Count;

        /// <summary>
        /// Width of the label column. It is 110 only when balance view shows more than one balance
        /// row per account, and 1 otherwise, which leaves it almost invisible.
        /// </summary>
        protected virtual int GetLabelWidth() => IsBalance() && _balanceRows.Count > 1 ? 110 : 1;

        /// <summary>
        /// Runs the checks in order and stops at the first one that fails, setting ErrorMessage to
        /// its text. The structure check comes first, so _columns, which is null without a
        /// structure, is never read in that case.
        /// </summary>
        public virtual bool IsVisible()
        {
            var result = true;

            if (_structure == null)
            {
                result = false;
                ErrorMessage = SR.NoStrucSelected;
            }
            else if (_columns.Count > IocContainer.Get<SpreadsheetMaxColsSetting>().Value)
            {
                result = false;
                ErrorMessage = SR.PeriodTooLong;
            }
            else if (_qf.GetFromDateImpl() > _qf.GetToDateImpl())
            {
                result = false;
                ErrorMessage = string.Format(
                    CultureInfo.InvariantCulture,
                    MiroLin.BL.SR.Shouldbe,
                    BRADEREX.Cash.BL.SR.ToDate,
                    BRADEREX.Cash.BL.SR.FromDate,
                    MiroLin.BL.SR.GreaterThanOrEqual);
            }
            else if (_qf.GetAccounts().Count == 0)
            {
                result = false;
                ErrorMessage = SR.ValidationErrNoAccounts;
            }
            else if (!IsFromDateMoreThanInitBalDate(out ErrorMessage))
            {
                result = false;
            }
            else if (_qf.IsCurrencyRequired() && _qf.GetCurrency() == null)
            {
                result = false;
                ErrorMessage = SR.ValidationErrNoCcy;
            }
            else if (_qf.GetFlowStatusImpl().Count == 0)
            {
                result = false;
                ErrorMessage = SR.ValidationErrNoStatuses;
            }
            else if (_qf.GetCurrency() != null &&
                     (_qf.GetAccounts().GroupBy(x => x?.Master.Currency.Id).Count() > 1 ||
                      _qf.GetAccounts().FirstOrDefault()?.Master.Currency.Id != _qf.GetCurrency()?.Id) &&
                     (_qf.GetQP() == null || _qf.GetRefCurrency() == null))
            {
                result = false;
                ErrorMessage = _qf.GetQP() == null ? SR.ValidationErrNoQP : SR.ValidationErrNoRefCcy;
            }

            return result;
        }

        /// <summary>
        /// With exactly one account the single-account helper is used; otherwise the any-account
        /// helper runs over all accounts. Both look up each account's initial balance date by value
        /// date or by transaction date, following the filter's date type.
        /// </summary>
        private bool IsFromDateMoreThanInitBalDate(out string errorMessage)
        {
            var balanceRepo = IocContainer.Get<IAccountCfBalanceRepository>();
            var accs = _qf.GetAccounts();
            return accs.Count != 1
                ? ReportDateValidatorHelper.IsDateMoreThanInitBalDateForAnyAccount(accs.Select(x => x.Master),
                    _qf.GetFromDateImpl(), id => balanceRepo.GetInitialBalanceDate(id, _qf.GetDateTypeImpl() == CashDateType.Value),
                    out errorMessage)
                : ReportDateValidatorHelper.IsDateMoreThanInitBalDate(accs.Select(x => x.Master), _qf.GetFromDateImpl(),
                    id => balanceRepo.GetInitialBalanceDate(id, _qf.GetDateTypeImpl() == CashDateType.Value), out errorMessage);
        }
        #endregion Dataloading

        #region Render
        public string GetErrorMessage()
        {
            return ErrorMessage;
        }

        /// <summary>
        /// Returns a copy of the ranges collected while rows were bound, so it is empty before
        /// BindRowsDynamic.
        /// </summary>
        public string[] GetMergedCells()
        {
            return _mergedCells.ToArray();
        }

        /// <summary>
        /// Returns a JSON array of zero-based row indexes.
        /// </summary>
        public string GetHiddenRows()
        {
            return JSON.SerializeObject(_hiddenRows.ToArray());
        }

        public string GetColumnsBackground()
        {
            return JSON.SerializeObject(_columnsBackground);
        }

        /// <summary>
        /// Holds only what PrepareClientData added, which is the children of collapsed rows. It is
        /// empty when expand-all or preload is on.
        /// </summary>
        public string GetGridDataJSON()
        {
            return JSON.SerializeObject(_data.ToArray());
        }

        /// <summary>
        /// Three fixed columns (name, label and code) follow the marker and grouping columns. For
        /// example, one marker and two groupings put the first period in column 6.
        /// </summary>
        public int GetDataStartColumn()
        {
            return 3 + GetDataOffset() + GetGroupingsOffset();
        }

        /// <summary>
        /// Index of the last period column. The totals column comes right after it.
        /// </summary>
        public int GetDataEndColumn()
        {
            return GetDataStartColumn() + _columns.Count - 1;
        }

        public int GetDataStartRow()
        {
            return _dataStartRow;
        }

        public int GetDataEndRow()
        {
            return _dataEndRow;
        }

        public string GetDecimalFormat()
        {
            return _decimalFormat;
        }

        protected string GetTotalsFormat()
        {
            return _totalsFormat;
        }

        protected string GetPercentFormat()
        {
            return _percentFormat;
        }

        public static string GetTextColor()
        {
            return COLOR_TEXT;
        }

        public virtual string GetTotalsTextColor()
        {
            return COLOR_TEXT;
        }

        public static string GetChangedColor()
        {
            return COLOR_CHANGED;
        }

        public static string GetVerticalAlign()
        {
            return DATA_VERTICAL_ALIGN.ToStringEnum().ToLowerInvariant();
        }

        protected virtual bool HideTotalsCol()
        {
            return false;
        }

        public virtual bool IsTotalsBold()
        {
            return false;
        }

        /// <summary>
        /// Background is always COLOR_START_END, and bold is added only when IsTotalsBold is true.
        /// </summary>
        protected StyleSettings GetTotalsStyle()
        {
            var ts = new StyleSettings { ForeColor = GetTotalsTextColor(), BackColor = COLOR_START_END };

            if (IsTotalsBold())
            {
                ts.FStyle = FontStyle.Bold;
            }
            return ts;
        }

        /// <summary>
        /// Data cells are editable only where AddDataRow writes plain values, never on formula
        /// cells.
        /// </summary>
        public bool IsDataEditable()
        {
            return _dataEditable;
        }
        #endregion

        #region SpreadsheetSetup
        /// <summary>
        /// Sets the sheet-wide text colour, font stack and size.
        /// </summary>
        public static void ConfigureDefaultCellStyle(SpreadsheetDefaultCellStyleSettingsBuilder styleBuilder)
        {
            if (styleBuilder == null)
            {
                throw new ArgumentNullException(nameof(styleBuilder));
            }

            styleBuilder
                .Color(COLOR_TEXT)
                .FontFamily("Arial,\"Helvetica Neue\",Helvetica,sans-serif")
                .FontSize("14");
        }



        /// <summary>
        /// Freezes the rows above the first data row and the columns before the first period. It
        /// reads _dataStartRow, so it gives 0 rows until BindRowsDynamic has run.
        /// </summary>
        public void ConfigureFrozen(SpreadsheetSheetBuilder sheetBuilder)
        {
            if (sheetBuilder == null)
            {
                throw new ArgumentNullException(nameof(sheetBuilder));
            }

            if (_structure.FrozenRow)
            {
                sheetBuilder.FrozenRows(GetDataStartRow());
            }

            if (_structure.FrozenColumn)
            {
                sheetBuilder.FrozenColumns(GetDataStartColumn());
            }
        }

        public double GetRowsNumber()
        {
            return IocContainer.Get<SpreadsheetMaxRowsSetting>().Value;
        }

        /// <summary>
        /// Last period index plus one for the totals column plus one to turn the index into a
        /// count. For example, an end column of 10 gives 12.
        /// </summary>
        public int GetColsNumber()
        {
            return GetDataEndColumn() + 2;
        }

        /// <summary>
        /// When hide is true, the returned builder sets nothing, so that cell has no bottom border.
        /// Balance rows use this to join an account's lines into one block.
        /// </summary>
        protected static Action<SpreadsheetBorderStyleBuilder> GetBStyleBuilder(bool hide)
        {
            return hide ? _ => { } : (Action<SpreadsheetBorderStyleBuilder>)ConfigBStyle;
        }

        protected static void ConfigBStyle(SpreadsheetBorderStyleBuilder b)
        {
            if (b == null) { throw new ArgumentNullException(nameof(b)); }
            b.Color(COLOR_BORDER).Size("1");
        }

        /// <summary>
        /// Same colour as ConfigBStyle but size 3. It is used as the left border that sets off the
        /// totals column.
        /// </summary>
        protected static void ConfigTotalBStyle(SpreadsheetBorderStyleBuilder b)
        {
            if (b == null) { throw new ArgumentNullException(nameof(b)); }
            b.Color(COLOR_BORDER).Size("3");
        }

        /// <summary>
        /// Only Saturday and Sunday count. Other days off are not detected.
        /// </summary>
        private static bool IsHoliday(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
        }

        /// <summary>
        /// Adds columns in the order that GetDataStartColumn assumes: the marker and grouping
        /// columns, then name, label and code, then one column per period, then totals. It also
        /// fills _columnsBackground, which every row builder reads.
        /// </summary>
        public void BindColumnsDynamic(SpreadsheetSheetColumnFactory colFactory)
        {
            if (colFactory == null)
            {
                throw new ArgumentNullException(nameof(colFactory));
            }
            for (var i = 0; i < GetGroupingsOffset() + GetDataOffset(); i++)
            {
                colFactory.Add().Width(RowHeight);
            }
            // Fixed name, label and code columns. They are the "3" in GetDataStartColumn.
            colFactory.Add().Width(220);
            colFactory.Add().Width(GetLabelWidth());
            colFactory.Add().Width(1);

            for (var i = 0; i < _columns.Count; i++)
            {
                var col = colFactory.Add();
                var width = 130;

                // Only daily periods outside day position get weekend or current-day handling.
                if (!IsDayPosition() && _columns[i].Step == CashDateStep.Day)
                {
                    if (IsHoliday(_columns[i].StartDate))
                    {
                        if (!string.IsNullOrEmpty(_structure.ColorHoliday))
                        {
                            _columnsBackground[i] = _structure.ColorHoliday;
                        }

                        if (_structure.HideHolidays)
                        {
                            width = 0;
                        }
                    }

                    // Checked after the weekend colour, so a current day that falls on a weekend
                    // shows the current-day colour.
                    if (_columns[i].StartDate.Date == DateTime.Now.Date && !string.IsNullOrEmpty(_structure.ColorCurrentDay))
                    {
                        _columnsBackground[i] = _structure.ColorCurrentDay;
                    }
                }

                col.Width(width);
            }
            // A hidden totals column keeps width 1 instead of being removed, so column indexes
            // don't change.
            colFactory.Add().Width(HideTotalsCol() ? 1 : 130);
        }

        /// <summary>
        /// With no accounts no rows are added, and the data start and end rows stay 0.
        /// </summary>
        public virtual void BindRowsDynamic(SpreadsheetSheetRowFactory rowFactory)
        {
            if (_qf.GetAccounts().Count == 0)
            {
                return;
            }

            if (IsBalance())
            {
                AddBalanceRows(rowFactory);
            }
            else
            {
                AddRows(rowFactory);
            }
        }


        /// <summary>
        /// Lays out the flow view from top to bottom: a hidden filter row, the header, then one
        /// block per top-level structure node. curRowIndex is the zero-based index of the next row
        /// and is passed through every builder. Start balance rows are added as empty rows and
        /// filled after the loop, because their formulas point at end rows that come later.
        /// </summary>
        private void AddRows(SpreadsheetSheetRowFactory rowFactory)
        {
            var curRowIndex = 0;

            // Each fixed row gets its "+" operator before the row is added, which keeps
            // _rowOperators indexed by row.
            _rowOperators.Add("+");
            curRowIndex = AddFilterDescriptionRow(rowFactory, curRowIndex);

            _rowOperators.Add("+");
            curRowIndex = AddHeaderRow(rowFactory, curRowIndex);

            // Rows 0 and 1 are the filter and header rows, so data starts at 2. That is also why
            // an index of 0 below means "not set".
            _dataStartRow = curRowIndex;
            SpreadsheetSheetRowBuilder startRow = null;
            var startBalIdx = 0;
            // Name and description of the start rows, kept for filling their cells after the loop.
            var startRowName = (name: (string) null, descr: (string) null);
            var endBalIdx = 0;
            SpreadsheetSheetRowBuilder startPartRow = null;
            var startBalPartIdx = 0;
            var startPartRowName = (name: (string)null, descr: (string)null);
            var endBalPartIdx = 0;
            var authLimitIdx = 0;
            // Indexes of every category row added so far. It is never reset, so each later total
            // row sums all categories above it.
            var balTotals = new List<int>();
            
            // All loader calls for the grid run in one transaction, after PrepareData has loaded
            // the cube window.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                _dataLoader.PrepareData(_cubeFromDate, _cubeToDate);

                foreach (CashTreeNode o in _strucRows)
                {
                    if (o.Type == CashGridRowType.System)
                    {
                        if (o.Value == "BAL_START" || o.Value == "BAL_START_PART")
                        {
                            _rowOperators.Add("+");
                            if (o.Value == "BAL_START")
                            {
                                // The end index starts at the start row itself and moves down to
                                // each later operating or end row of the same kind.
                                endBalIdx = startBalIdx = curRowIndex;
                                startRowName = (o.Text, o.Description);
                                startRow = rowFactory.Add();
                            }
                            else
                            {
                                endBalPartIdx = startBalPartIdx = curRowIndex;
                                startPartRowName = (o.Text, o.Description);
                                startPartRow = rowFactory.Add();
                            }
                            curRowIndex++;
                            continue;
                        }

                        // Operating and end rows close the main or partner section. Their index
                        // becomes the new end index before the row is written.
                        if (o.Value == "BAL_OPER" || o.Value == "BAL_OPER_PART" || o.Value == "BAL_END" || o.Value == "BAL_END_PART")
                        {
                            if (o.Value == "BAL_OPER" || o.Value == "BAL_END")
                            {
                                endBalIdx = curRowIndex;
                            }
                            else if (o.Value == "BAL_OPER_PART" || o.Value == "BAL_END_PART")
                            {
                                endBalPartIdx = curRowIndex;
                            }


                            // A total is the matching start row plus all categories so far. For
                            // example, with the start row at 2 and categories at 3 and 5, it sums
                            // rows 2, 3 and 5, each signed by its operator.
                            var totals = new List<int>(new int[] { o.Value.EndsWith("_PART", StringComparison.Ordinal) ? startBalPartIdx : startBalIdx });

                            totals.AddRange(balTotals);

                            var style = o.Value == "BAL_OPER" || o.Value == "BAL_OPER_PART" ? _structure.Operating : _structure.Final;

                            // With the tech rows added at the end, end rows also add the loader's
                            // SYSTECH totals as constants through AddEndRow. Operating rows, and
                            // all rows when SYSTECH is in the structure, get a plain sum.
                            curRowIndex = AddSysTech() && AddSysTechToEnd() && (o.Value == "BAL_END" || o.Value == "BAL_END_PART")  ?
                                AddEndRow(rowFactory, (o.Text, o.Description), curRowIndex, totals.ToArray(), style, GetCustomDecimalFormat(o)) :
                                AddTotalsRow(rowFactory, (o.Text, o.Description), curRowIndex, totals.ToArray(), style, GetCustomDecimalFormat(o));
                            continue;
                        }
                    }

                    if (o.Type == CashGridRowType.Category)
                    {
                        // Loads the category with its child codes. Its index is recorded only when
                        // the loader returns data, so an empty category adds no row and no
                        // operator.
                        var data = _dataLoader.GetInitialData(o.Value, o.IsDebit ? TrxDirection.Credit : TrxDirection.Debit, o.Children.Select(x => x.Value).ToList(), _qf.ExpandAll() || PreloadAllRows());
                        
                        if (data != null)
                        {
                            data.Name = o.Text;
                            data.Title = o.Description;
                            balTotals.Add(curRowIndex);
                            curRowIndex = AddGroupingRow(rowFactory, data, new decimal[1], curRowIndex, string.Empty, 0);
                            // Preloads collapsed children into _data. It does nothing when the
                            // rows were already expanded above.
                            PrepareClientData(data, string.Empty, 0);
                        }
                        continue;
                    }
                    if (o.Type == CashGridRowType.System)
                    {
                        if (o.Value == "AUTH_LIMIT" || o.Value == "FINAL_AVAILABILITY")
                        {
                            if (o.Value == "AUTH_LIMIT")
                            {
                                // Recorded so a later FINAL_AVAILABILITY row can add the limit
                                // row.
                                authLimitIdx = curRowIndex;
                                curRowIndex = AddNullableRow(rowFactory, (o.Text, o.Description), GetAuthLimitData(),
                                    curRowIndex, _structure.AuthLimitRow);
                            }
                            else
                            {
                                _rowOperators.Add("+");
                                // Final availability sums the partner end row when one was seen,
                                // or else the main end row, plus the authorisation limit row.
                                AddTotalsRowCells(rowFactory.Add(), (o.Text, o.Description), 0, curRowIndex, (index, col) => GetEndFormula(index, new[] { endBalPartIdx > 0 ? endBalPartIdx : endBalIdx, authLimitIdx }), _structure.FinalAvailabilityRow, decimalFormat: GetCustomDecimalFormat(o));
                                curRowIndex++;
                            }
                        }
                    }

                }

                // The last row written. curRowIndex already points past it.
                _dataEndRow = curRowIndex - 1;

                if (startRow != null)
                {
                    // Amounts for the main start row. Its end row index is known only now, after
                    // the loop.
                    var amounts = _dataLoader.GetInitialBalance(null, true);

                    if (AddSysTech() && !AddSysTechToEnd())
                    {
                        var techData = _dataLoader.GetInitialData("SYSTECH", TrxDirection.Debit, new List<string> { "SYSTECH" }, false);
                        amounts = new[] { amounts[0] }.Concat(techData.Totals.Take(techData.Totals.Count - 1)).ToArray();
                    }

                    AddStartRowCells(startRow, startRowName, amounts, startBalIdx, endBalIdx);
                }

                if (startPartRow != null)
                {
                    // prepared amounts for start partner balance
                    var amountsPart = _dataLoader.GetInitialBalance(null, false);

                    AddStartRowCells(startPartRow, startPartRowName, amountsPart, startBalPartIdx, endBalPartIdx);
                }
            });
        }

        /// <summary>
        /// Adds a row for data at groupingLevel and returns the index of the next free row. When
        /// expand-all or preload is on and deeper groupings exist, it adds a parent row, recurses
        /// into the children, and writes the parent as the signed sum of their rows. Otherwise it
        /// writes one value row. groupingLevel also becomes the column offset, so each level is
        /// indented by one marker column.
        /// </summary>
        protected virtual int AddGroupingRow(SpreadsheetSheetRowFactory rowFactory, CashGridDataItem data,
            IReadOnlyList<decimal> amount, int curRowIndex, string key, int groupingLevel, string decimalFormat = null)
        {
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // The operator is added before any row for this item, so it lines up with the parent
            // row's index.
            _rowOperators.Add(data.Operator);

            if (_structure.HideTechRow && data.Code == "SYSTECH")
            {
                _hiddenRows.Add(curRowIndex);
            }
            else if (PreloadAllRows() && groupingLevel > 0)
            {
                _hiddenRows.Add(curRowIndex);
                data.IsHidden = true;
            }

            if (_qf.ExpandAll() || PreloadAllRows())
            {
                if (_groupings.Count > groupingLevel)
                {
                    // Child keys join codes with ';'. For example, key "" with code IN gives "IN",
                    // and that key with code C1 gives "IN;C1".
                    var childKey = key + (string.IsNullOrEmpty(key) ? "" : ";") + data.Code;
                    var childs = _dataLoader.GetDataByKey(childKey, groupingLevel,
                        GetStrucCodes(childKey), _groupings.Count > groupingLevel + 1);

                    if (childs.Count > 0)
                    {
                        var startIdx = curRowIndex;
                        IList<int> childIndexes = new List<int>();
                        // The parent row is added before its children so it sits above them. Its
                        // cells are filled afterwards, once the children's indexes are known.
                        var row = rowFactory.Add();

                        curRowIndex++; //dynamic

                        foreach (var child in childs)
                        {
                            childIndexes.Add(curRowIndex);
                            curRowIndex = AddGroupingRow(rowFactory, child, new[] { 0m }, curRowIndex, childKey, groupingLevel + 1);
                        }
                        // Marks the name as expanded. keepName stays false, so the arrow prefix is
                        // added.
                        UpdateDataFields(data, groupingLevel, true);
                        
                        AddGroupingRowCells(row, data, amount, groupingLevel,  startIdx, childIndexes.ToArray() );
                    }
                    else
                    {
                        // No children were found, so the name keeps no arrow.
                        UpdateDataFields(data, groupingLevel, false, true);
                        curRowIndex = AddDataRow(rowFactory, data, amount, curRowIndex, groupingLevel);
                    }

                    return curRowIndex;
                }
            }

            // Collapsed path: the row shows only this level, and PrepareClientData supplies the
            // children.
            UpdateDataFields(data, groupingLevel);
            curRowIndex = AddDataRow(rowFactory, data, amount, curRowIndex, groupingLevel, decimalFormat);

            return curRowIndex;
        }

        /// <summary>
        /// Hook for derived models to narrow the accounts shown in balance view.
        /// </summary>
        protected virtual IReadOnlyCollection<Account2Cash> GetAccountsForGrouping()
        {
            return _qf.GetAccounts();
        }

        /// <summary>
        /// Lays out the balance view: a header (no filter row), then nested account groups, then a
        /// grand total outside the transaction. rowsForTotal collects the first row of each
        /// top-level group.
        /// </summary>
        protected void AddBalanceRows(SpreadsheetSheetRowFactory rowFactory)
        {
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }

            var curRowIndex = 0;
            _rowOperators.Add("+");
            curRowIndex = AddHeaderRow(rowFactory, curRowIndex);

            _dataStartRow = curRowIndex;
            IList<int> rowsForTotal = new List<int>();

            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                _dataLoader.PrepareData(_cubeFromDate, _cubeToDate);
                
                foreach (var grp in GetAccountsGrouped(GetAccountsForGrouping(), 0))
                {
                    curRowIndex = AddAccountsGroupingRow(rowFactory,
                         curRowIndex, grp.Item1, grp.Item2, 1, ref rowsForTotal);
                }
            });
            // The grand total is added after the transaction, and it only points at rows already
            // added.
            curRowIndex = AddGrandTotalRow(rowFactory, curRowIndex, rowsForTotal.ToArray());
            _dataEndRow = curRowIndex - 1;
        }

        /// <summary>
        /// When no currency is selected no grand total row is added, and the index stays unchanged.
        /// </summary>
        protected virtual int AddGrandTotalRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex, int[] rowIdxs)
        {
            if (WithoutConversion())
            {
                return curRowIndex;
            }
            return AddTotalsRow(rowFactory, (SR.GrandTotal, null), curRowIndex, rowIdxs, GetTotalsStyle());
        }

        /// <summary>
        /// Adds a group block at groupingLevel, which starts at 1. While account groupings remain,
        /// it reserves one row per balance row and recurses into the subgroups. It then writes row
        /// i of the block as the sum of row i of each child block. Past the last grouping, name is
        /// an account code and an account data block is added.
        /// </summary>
        protected virtual int AddAccountsGroupingRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex,
            string name, IReadOnlyCollection<Account2Cash> accs, int groupingLevel, ref IList<int> totals)
        {
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }

            if (totals == null)
            {
                throw new ArgumentNullException(nameof(totals));
            }

            // The caller's list receives this block's first row before any row is added, so the
            // index is the block start.
            totals.Add(curRowIndex);
            
            if (_accGroupings.Count >= groupingLevel)
            {
                var startIdx = curRowIndex;
                IList<int> childIndexes = new List<int>();
                
                // Rows are reserved now and filled after the children, whose start indexes are not
                // yet known.
                var rows = new SpreadsheetSheetRowBuilder[_balanceRows.Count];
                
                for (var i = 0; i < _balanceRows.Count; i++)
                {
                    _rowOperators.Add("+");
                    rows[i] = rowFactory.Add();
                    curRowIndex++; //dynamic
                }

                foreach (var grp in GetAccountsGrouped(accs, groupingLevel))
                {
                    curRowIndex = AddAccountsGroupingRow(rowFactory,  curRowIndex, grp.Item1, grp.Item2,
                        groupingLevel + 1, ref childIndexes);
                }
                // With no currency, levels above the Account grouping (or all levels if there is
                // no Account grouping) point at fixed cell B1 instead of summing children.
                var hasAccGrouping = _accGroupings.FirstOrDefault(x => x.Type == CashGridAccountsGroupingType.Account);
                var isTotalsEmpty = WithoutConversion() && (hasAccGrouping == null || groupingLevel - 1 < _accGroupings.IndexOf(hasAccGrouping));
                
                for (var i = 0; i < _balanceRows.Count; i++)
                {
                    // Offsets each child start by i. For example, children starting at 10 and 16
                    // give rows 11 and 17 for i = 1. This assumes every child block has exactly
                    // one row per balance row.
                    var totals2 = childIndexes.Select(x => x + i).ToArray();
                    AddTotalsRowCells(rows[i], (i == 0 ? name : string.Empty, null),
                        groupingLevel - 1, startIdx + i,
                        (index, col) => isTotalsEmpty ? GetCoords(1, 0) : GetEndFormula(index, totals2),
                        _structure.Initial, _balanceRows[i].Text, i < _balanceRows.Count - 1, decimalFormat: GetCustomDecimalFormat(_balanceRows[i]));
                }
            }
            else
            {
                // The last grouping level has been passed, so name holds an account code.
                curRowIndex = AddAccountDataRow(rowFactory, curRowIndex, name);
            }

            return curRowIndex;
        }

        /// <summary>
        /// Writes one row per balance row for one account, reusing the same data item and changing
        /// its label, name and bottom border for each line. Returns the index unchanged when the
        /// loader has no data for the account. Only BAL_END, BAL_END_PART, AUTH_LIMIT and
        /// FINAL_AVAILABILITY balance rows produce a row.
        /// </summary>
        protected virtual int AddAccountDataRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex, string accCode)
        {
            var data = _dataLoader.GetInitialData(accCode, TrxDirection.Debit, _strucCodes, _qf.ExpandAll() || PreloadAllRows());

            if (data == null)
            {
                return curRowIndex;
            }

            for (var i = 0; i < _balanceRows.Count; i++)
            {
                data.Label = _balanceRows[i].Text;

                if (i > 0)
                {
                    // Only the first line shows the account name, so the block reads as one entry.
                    data.Name = string.Empty;
                }

                // Every line except the last hides its bottom border.
                data.HideBottom = i < _balanceRows.Count - 1;

                if (_structure.HideAccRows)
                {
                    _hiddenRows.Add(curRowIndex);
                }
                if (_balanceRows[i].Value == "BAL_END" || _balanceRows[i].Value == "BAL_END_PART")
                {
                    // true gives the main end balance and false the partner one, chosen by the
                    // row's value.
                    var amounts = _dataLoader.GetInitialBalance(accCode, _balanceRows[i].Value == "BAL_END");

                    if (AddSysTech())
                    {
                        var techData = _dataLoader.GetInitialData(accCode, TrxDirection.Debit, new List<string>() { "SYSTECH" }, false);

                        // With tech amounts added at the end, the first tech total goes onto the
                        // opening amount and the remaining tech totals follow. For example, an
                        // opening of 100 with tech {3, 4} gives {103, 4}.
                        amounts = AddSysTechToEnd() ? 
                            new[] { amounts[0] + techData.Totals[0] }.Concat(techData.Totals.Skip(1)).ToArray():
                            new[] { amounts[0] }.Concat(techData.Totals.Take(techData.Totals.Count - 1)).ToArray();
                    }
                    curRowIndex = AddGroupingRow(rowFactory, data, amounts, curRowIndex, string.Empty, 0, GetCustomDecimalFormat(_balanceRows[i]));
                }
                else if (_balanceRows[i].Value == "AUTH_LIMIT")
                {
                    curRowIndex = AddNullableDataRow(rowFactory, data, GetAuthLimitData(accCode), curRowIndex, 0);
                }
                else if (_balanceRows[i].Value == "FINAL_AVAILABILITY")
                {
                    // curRowIndex - i is the block start, because each earlier line added one row.
                    // For example, with lines [BAL_END, AUTH_LIMIT, FINAL_AVAILABILITY] starting
                    // at 10, the last line sums rows 10 and 11.
                    var balIndex = (curRowIndex - i) + _balanceRows.FindIndex(x => x.Value == "BAL_END" || x.Value == "BAL_END_PART");
                    var alIndex = (curRowIndex - i) + _balanceRows.FindIndex(x => x.Value == "AUTH_LIMIT");
                    curRowIndex = AddDeltaRow(rowFactory, data, curRowIndex, 0,
                        (index) => GetEndFormula(index, new[] { balIndex, alIndex }), GetCustomDecimalFormat(_balanceRows[i]));
                }
            }
            // Runs after the whole block has been written, so the children are keyed from the
            // account code alone.
            PrepareClientData(data, string.Empty, 0);
            return curRowIndex;
        }

        /// <summary>
        /// Writes the header: a fixed label in the tech columns, one wrapped centred title per
        /// period, and a Total title unless the totals column is hidden. The row is read-only and
        /// 40 high.
        /// </summary>
        private int AddHeaderRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex)
        {
            rowFactory.Add().Height(40).Cells(cells =>
            {
                AddTechColumns(cells, (SR.Position, null), 0, curRowIndex, _structure.Header);

                foreach (var column in _columns)
                {
                    SetCellStyle(cells.Add().Value(column.GetName()).Enable(false).Wrap(true)
                        .TextAlign(SpreadsheetTextAlign.Center).VerticalAlign(SpreadsheetVerticalAlign.Middle).BorderRight(ConfigBStyle)
                        .BorderBottom(ConfigBStyle), _structure.Header);
                }

                if (HideTotalsCol())
                {
                    return;
                }
                SetCellStyle(cells.Add().Value(SR.Total).Enable(false)
                    .TextAlign(SpreadsheetTextAlign.Center).VerticalAlign(SpreadsheetVerticalAlign.Middle).BorderLeft(ConfigTotalBStyle)
                    .BorderRight(ConfigBStyle).BorderBottom(ConfigBStyle), _structure.Header);
            });

            curRowIndex++;
            return curRowIndex;
        }

        /// <summary>
        /// Writes the filter summary in the first period cell and merges it across all period cells
        /// and the totals cell. The row is then hidden. This casts _qf to SimpleGridFilterModel, so
        /// the filter must be one.
        /// </summary>
        private int AddFilterDescriptionRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex)
        {
            var style = new StyleSettings { ForeColor = COLOR_TEXT, BackColor = "#ffffff" };

            rowFactory.Add().Height(40).Cells(cells =>
            {
                var indx = AddTechColumns(cells, (ALRIMEX.Web.Main.SR.Filter, null), 0, curRowIndex, style);

                var startIndx = GetCoords(indx, curRowIndex);
                for (var i = 0; i < _columns.Count; i++)
                {
                    var cellB = cells.Add().Enable(false).Wrap(true)
                    .VerticalAlign(SpreadsheetVerticalAlign.Top)
                        .BorderRight(ConfigBStyle)
                        .BorderBottom(ConfigBStyle);
                    if (i == 0)
                    {
                        // Line breaks are turned into spaces so the summary stays on one line.
                        cellB = cellB.Value(((SimpleGridFilterModel)_qf).GetFilterItemsDescription().Replace(Environment.NewLine, " "));
                    }

                    SetCellStyle(cellB, style);
                    indx++;
                }

                if (!HideTotalsCol())
                {
                    SetCellStyle(cells.Add().Enable(false).Background("#ffffff")
                        .BorderRight(ConfigBStyle)
                        .BorderBottom(ConfigBStyle), style);
                    indx++;
                }
                // indx is now one past the last cell added, so the range ends at indx - 1.
                _mergedCells.Add(startIndx + ":" + GetCoords(indx - 1, curRowIndex));
            });
            _hiddenRows.Add(curRowIndex);
            curRowIndex++;
            return curRowIndex;
        }

        /// <summary>
        /// Fills a start balance row as a running opening balance. Column 0 is amount[0], and
        /// column i is amount[i] (when present) plus the end row's value in column i - 1. For
        /// example, amounts {100, 5} over three periods give 100, "5+&lt;end col0&gt;" and "&lt;end
        /// col1&gt;". In day position, every column is a plain value.
        /// </summary>
        private void AddStartRowCells(SpreadsheetSheetRowBuilder row, (string name, string descr) name,
            IReadOnlyList<decimal> amount, int curRowIndex, int endRowIdx)
        {
            row.Cells(cells =>
            {
                var indx = AddTechColumns(cells, name, 0, curRowIndex, _structure.Initial);

                for (var i = 0; i < _columns.Count; i++)
                {
                    var cell = cells.Add().Format(GetTotalsFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                        .BorderRight(ConfigBStyle).BorderBottom(ConfigBStyle).Enable(false);
                    SetCellStyle(cell, _structure.Initial, _columnsBackground[i]);

                    // Day position indexes amount for every column, so it must have at least one
                    // entry per period.
                    if (i == 0 || IsDayPosition())
                    {
                        cell.Value(amount[i]);
                    }
                    else
                    {
                        // Amounts are written with the invariant "G" format, so the formula always
                        // uses '.' as the decimal point.
                        cell.Formula((i < amount.Count ? amount[i].ToString("G", CultureInfo.InvariantCulture) + "+" : "") + GetCoords(indx - 1, endRowIdx));
                    }
                    indx++;
                }

                if (HideTotalsCol())
                {
                    return;
                }
                // Outside day position, the total is the opening cell plus the later amounts. With
                // amounts {100, 5, 7}, it is "<col0>+12".
                var cell2 = cells.Add()
                    .Formula(IsDayPosition() ? 
                    GetTotalsFormula(GetDataStartColumn(), indx - 1, curRowIndex) : 
                    GetCoords(GetDataStartColumn(), curRowIndex) + (amount.Count > 1 ? "+" + amount.Skip(1).Sum().ToString("G", CultureInfo.InvariantCulture) : ""))
                    .Enable(false).Format(GetTotalsFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                    .BorderLeft(ConfigTotalBStyle).BorderRight(ConfigBStyle).BorderBottom(ConfigBStyle);
                SetCellStyle(cell2, _structure.Initial);
                cell2.Bold(true);
            });
        }

        /// <summary>
        /// In balance view, adds one row per balance row, where row i sums row i of each listed
        /// block. Those sums show Report_NA unless at least one referenced cell is a number. In
        /// other views, adds a single signed sum row. Returns the next free row index.
        /// </summary>
        protected virtual int AddTotalsRow(SpreadsheetSheetRowFactory rowFactory, (string name, string descr) name, int curRowIndex,
            int[] rowIdxs, StyleSettings style, string decimalFormat = null)
        {
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }

            if (IsBalance())
            {
                for (var i = 0; i < _balanceRows.Count; i++)
                {
                    var totals = rowIdxs.Select(x => x + i).ToArray();

                    _rowOperators.Add("+");
                    AddTotalsRowCells(rowFactory.Add(), i == 0 ? name : (string.Empty, null), 0, curRowIndex,
                        (index, col) => GetEndFormulaWithCheck(index, totals, "OR"), style, _balanceRows[i].Text, i < _balanceRows.Count - 1, decimalFormat:decimalFormat ?? GetCustomDecimalFormat(_balanceRows[i]));
                    curRowIndex++; //dynamic
                }
            }
            else
            {
                _rowOperators.Add("+");
                AddTotalsRowCells(rowFactory.Add(), name, 0, curRowIndex, (index, _) =>
                    GetEndFormula(index, rowIdxs), style, decimalFormat: decimalFormat);
                curRowIndex++; //dynamic
            }

            return curRowIndex;
        }

        /// <summary>
        /// Writes the tech columns and then one formula per period from getFormula(cell index,
        /// period index). The totals cell gets period index -1. The format is decimalFormat if
        /// given, otherwise percent or the plain decimal format.
        /// </summary>
        protected void AddTotalsRowCells(SpreadsheetSheetRowBuilder row, (string name,string descr) name, int offset,
            int curRowIndex, Func<int, int, string> getFormula, StyleSettings style, string label = "",
            bool hideBottom = false, bool isPercent = false, string decimalFormat = null)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            row.Cells(cells =>
            {
                var indx = AddTechColumns(cells, name, offset, curRowIndex, style, label, hideBottom);

                for (var i = 0; i < _columns.Count; i++)
                {
                    SetCellStyle(cells.Add().Formula(getFormula(indx, i)).Enable(false).Format(decimalFormat ?? (isPercent ? GetPercentFormat() : GetDecimalFormat()))
                        .VerticalAlign(SpreadsheetVerticalAlign.Middle).TextAlign(SpreadsheetTextAlign.Right).BorderRight(ConfigBStyle)
                        .BorderBottom(GetBStyleBuilder(hideBottom)), style, _columnsBackground[i]);
                    indx++;
                }

                if (HideTotalsCol())
                {
                    return;
                }
                var cell = cells.Add().Formula(getFormula(indx, -1)).Enable(false)
                    .Format(decimalFormat ?? (isPercent ? GetPercentFormat() : GetTotalsFormat())).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                    .TextAlign(SpreadsheetTextAlign.Right).BorderLeft(ConfigTotalBStyle).BorderRight(ConfigBStyle)
                    .BorderBottom(GetBStyleBuilder(hideBottom));
                SetCellStyle(cell, style);
                cell.Bold(true);
            });
        }

        /// <summary>
        /// Like a plain totals row, but each cell adds the loader's SYSTECH amount as a constant.
        /// Period i uses Totals[i] and the totals cell uses the sum of all tech totals. For
        /// example, a tech amount of 7.5 gives "7.5+SUM(G4,G8)".
        /// </summary>
        private int AddEndRow(SpreadsheetSheetRowFactory rowFactory, (string name, string descr) name, int curRowIndex,
            int[] rowIdxs, StyleSettings style, string decimalFormat = null)
        {
            
            var data = _dataLoader.GetInitialData("SYSTECH", TrxDirection.Debit, new List<string>() { "SYSTECH" }, false);

            _rowOperators.Add("+");
            AddTotalsRowCells(rowFactory.Add(), name, 0, curRowIndex, (index, col) =>
                (col < 0 ? data.Totals.Sum() : data.Totals[col]).ToString("G", CultureInfo.InvariantCulture) + "+" + GetEndFormula(index, rowIdxs), 
                style, decimalFormat: decimalFormat);
            curRowIndex++; //dynamic

            return curRowIndex;
        }

        /// <summary>
        /// Fills a parent row reserved by AddGroupingRow with the signed sum of its children's
        /// rows. For a top-level balance row, it first adds the running opening balance chain in
        /// the same way as AddStartRowCells.
        /// </summary>
        protected void AddGroupingRowCells(SpreadsheetSheetRowBuilder row, CashGridDataItem data, IReadOnlyList<decimal> amount,
            int offset, int curRowIndex, int[] rowIdxs)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            row.Cells(cells =>
            {
                var indx = AddDataTechColumns(cells, data, offset, curRowIndex);

                for (var i = 0; i < _columns.Count; i++)
                {
                    var formula = string.Empty;
                    
                    // Only a top-level balance row carries the opening: amount[0] in column 0, and
                    // the left neighbour plus amount[i] in later columns.
                    if (IsBalance() && offset == 0)
                    {
                        formula = (i == 0 ? amount[0].ToString("G",
                            CultureInfo.InvariantCulture) : 
                            GetCoords(indx - 1, curRowIndex) +
                             (i < amount.Count ? "+" + amount[i].ToString("G", CultureInfo.InvariantCulture) : "")) + "+";
                    }

                    formula += GetEndFormula(indx, rowIdxs);
                    SetCellStyle(cells.Add().Formula(formula).Enable(false)
                        .Format(GetDecimalFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle).BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom)),
                        data.Style, _columnsBackground[i]);
                    indx++;
                }

                if (HideTotalsCol())
                {
                    return;
                }
                // A top-level balance total is the last period's closing cell. Any other total is
                // the sum of the row's period cells.
                var cell = cells.Add().Formula(IsBalance() && offset == 0 ? GetCoords(indx - 1, curRowIndex) : GetTotalsFormula(GetDataStartColumn(), indx - 1, curRowIndex)).Enable(false)
                    .Format(GetTotalsFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle).BorderLeft(ConfigTotalBStyle).BorderRight(ConfigBStyle)
                    .BorderBottom(GetBStyleBuilder(data.HideBottom));
                SetCellStyle(cell, data.Style);
                cell.Bold(true);
            });
        }

        /// <summary>
        /// Writes one value row. Top-level balance rows become running-balance formulas, and all
        /// other rows hold data.Totals[i] as plain, optionally editable values. data.Totals must
        /// have at least one entry per period.
        /// </summary>
        protected int AddDataRow(SpreadsheetSheetRowFactory rowFactory, CashGridDataItem data,
            IReadOnlyList<decimal> amount, int curRowIndex, int offset, string decimalFormat = null)
        {
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }

            rowFactory.Add().Cells(cells =>
            {
                var indx = AddDataTechColumns(cells, data, offset, curRowIndex);
                for (var i = 0; i < _columns.Count; i++)
                {
                    var num = data.Totals[i];
                    var cell = cells.Add().BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom)).Format(decimalFormat ?? GetDecimalFormat())
                        .VerticalAlign(SpreadsheetVerticalAlign.Middle);
                    SetCellStyle(cell, data.Style, _columnsBackground[i]);

                    // For example, amounts {103, 4} with values {10, 20} give column 0 as "103+10"
                    // and column 1 as "<col0>+4+20".
                    if (IsBalance() && offset == 0)
                    {
                        cell.Formula((i == 0 ? amount[0].ToString("G", CultureInfo.InvariantCulture) : GetCoords(indx - 1, curRowIndex) + (i < amount.Count ? "+" + amount[i].ToString("G", CultureInfo.InvariantCulture) : "")) + "+" + num.ToString("G", CultureInfo.InvariantCulture))
                            .Enable(false);
                    }
                    else
                    {
                        cell.Value(num).Enable(IsDataEditable());
                    }

                    indx++;
                }

                if (HideTotalsCol())
                {
                    return;
                }
                var cell2 = cells.Add().Formula(IsBalance() && offset == 0 ? GetCoords(indx - 1, curRowIndex) : GetTotalsFormula(GetDataStartColumn(), indx - 1, curRowIndex)).Enable(false)
                    .Format(decimalFormat ?? GetTotalsFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle).BorderLeft(ConfigTotalBStyle)
                    .BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom));
                SetCellStyle(cell2, data.Style);
                cell2.Bold(true);

            });

            curRowIndex++;
            return curRowIndex;
        }

        /// <summary>
        /// Writes the leading cells for a data row and returns the index of its first period cell.
        /// The count is offset + DataOffset markers, the name, the remaining grouping cells, then
        /// label and code, which is always GetDataStartColumn(). offset must not exceed the
        /// grouping count.
        /// </summary>
        protected int AddDataTechColumns(SpreadsheetSheetRowCellFactory cells, CashGridDataItem data, int offset, int curRowIndex)
        {
            if (cells == null)
            {
                throw new ArgumentNullException(nameof(cells));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            var startIndx = 0;

            for (var i = 0; i < offset + GetDataOffset(); i++)
            {
                // A hidden row shows "-" in every marker but the last. For example, with offset 1
                // and data offset 1 its markers are "-", "+", while a visible row shows "+", "+".
                cells.Add().Value(data.IsHidden && i < offset + GetDataOffset()-1 ? "-" : "+").Color("#ffffff").Enable(false)
                    .BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom));
                startIndx++;
            }

            SetCellStyle(cells.Add().BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom)).Value(data.Name).Comment(data.Title)
                .Enable(false).VerticalAlign(SpreadsheetVerticalAlign.Middle), data.Style);
            startIndx++;

            for (var i = 0; i < GetGroupingsOffset()-offset; i++)
            {
                cells.Add().Comment(data.Title).BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom));
                startIndx++;
            }
            // Merges the name cell with the grouping cells to its right, so deeper levels start
            // further right.
            _mergedCells.Add(GetCoords(offset + GetDataOffset(), curRowIndex) + ":" + GetCoords(startIndx - 1, curRowIndex));

            SetCellStyle(cells.Add().BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom)).Value(data.Label)
                .Enable(false).VerticalAlign(SpreadsheetVerticalAlign.Middle).FontSize(12), data.Style);
            startIndx++;
            // The row's code sits in the narrow code column, just before the first period.
            cells.Add().Value(data.Code).Enable(false);
            startIndx++;

            return startIndx;
        }

        /// <summary>
        /// Writes the leading cells for a fixed or totals row and returns GetDataStartColumn(). The
        /// count is offset markers, the name, DataOffset - offset and grouping cells, the label and
        /// one blank code cell. offset must not exceed GetDataOffset().
        /// </summary>
        private int AddTechColumns(SpreadsheetSheetRowCellFactory cells, (string name,string descr) name, int offset, int curRowIndex,
            StyleSettings style, string label = "", bool hideBottom = false)
        {
            var indx = 0;

            for (var i = 0; i < offset; i++)
            {
                cells.Add().Value("+").Color("#ffffff").Enable(false)
                    .BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(hideBottom));
                indx++;
            }

            SetCellStyle(cells.Add().Value(name.name).Comment(name.descr)
                .Enable(false).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                .BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(hideBottom)), style);
            indx++;

            for (var i = 0; i < GetDataOffset() - offset; i++)
            {
                cells.Add().Enable(false).Comment(name.descr).BorderRight(ConfigBStyle)
                    .BorderBottom(GetBStyleBuilder(hideBottom));
                indx++;
            }
            for (var i = 0; i < GetGroupingsOffset(); i++)
            {
                cells.Add().Comment(name.descr).BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(hideBottom));
                indx++;
            }
            // Merges from the name cell through the last grouping cell.
            _mergedCells.Add(GetCoords(offset, curRowIndex) + ":" + GetCoords(indx - 1, curRowIndex));

            SetCellStyle(cells.Add()
                .Value(label)
                .Enable(false).VerticalAlign(SpreadsheetVerticalAlign.Middle).FontSize(12)
                .BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(hideBottom)), style);
            indx++;

            // An empty code cell, because fixed rows have no code.
            cells.Add();
            indx++;

            return indx;
        }

        /// <summary>
        /// Writes the filter-wide limit per period. A null value shows Report_NA, and an ambiguous
        /// value gets the changed colour and a comment. limits must have one entry per period. The
        /// total sums the row in day position and repeats the last period otherwise.
        /// </summary>
        protected virtual int AddNullableRow(SpreadsheetSheetRowFactory rowFactory, (string name,string descr) name,
            (decimal? val, bool ambiguous)[] limits, int curRowIndex, StyleSettings style)
        {
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }

            _rowOperators.Add("+");
            rowFactory.Add().Cells(cells =>
            {
                var indx = AddTechColumns(cells, name, 0, curRowIndex, style);

                for (var i = 0; i < _columns.Count; i++)
                {
                    var amount = limits[i].val;

                    var cell = cells.Add().Format(GetDecimalFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                        .TextAlign(SpreadsheetTextAlign.Right).BorderRight(ConfigBStyle).BorderBottom(ConfigBStyle).Enable(false);
                    SetCellStyle(cell, style, _columnsBackground[i]);

                    if (amount != null)
                    {
                        cell.Value(amount.Value);
                    }
                    else
                    {
                        cell.Value(BRADEREX.Cash.BL.SR.Report_NA);
                    }

                    // Ambiguity only adds colour and a comment. It never changes the value shown.
                    if (limits[i].ambiguous)
                    {
                        cell.Background(COLOR_CHANGED).Comment("Ambiguous setup");
                    }
                    indx++;
                }

                if (HideTotalsCol())
                {
                    return;
                }
                var cell2 = cells.Add()
                    .Formula(IsDayPosition() ? GetTotalsFormula(GetDataStartColumn(), indx - 1, curRowIndex) : GetCoords(indx - 1, curRowIndex))
                    .Enable(false).Format(GetTotalsFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                    .TextAlign(SpreadsheetTextAlign.Right).BorderLeft(ConfigTotalBStyle).BorderRight(ConfigBStyle)
                    .BorderBottom(ConfigBStyle);
                SetCellStyle(cell2, style);
                cell2.Bold(true);
            });
            curRowIndex++;

            return curRowIndex;
        }

        /// <summary>
        /// The per-account version of AddNullableRow. It uses data tech columns and the data item's
        /// operator and style.
        /// </summary>
        protected virtual int AddNullableDataRow(SpreadsheetSheetRowFactory rowFactory, CashGridDataItem data,
            (decimal? val, bool ambiguous)[] amounts, int curRowIndex, int groupingLevel = 0)
        {
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            _rowOperators.Add(data.Operator);

            UpdateDataFields(data, groupingLevel);

            rowFactory.Add().Cells(cells =>
            {
                var indx = AddDataTechColumns(cells, data, 0, curRowIndex);
                for (var i = 0; i < _columns.Count; i++)
                {
                    var amount = amounts[i].val;
                    var cell = cells.Add().Format(GetDecimalFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                        .TextAlign(SpreadsheetTextAlign.Right).BorderRight(ConfigBStyle).BorderBottom(GetBStyleBuilder(data.HideBottom))
                        .Enable(false);
                    SetCellStyle(cell, data.Style, _columnsBackground[i]);

                    if (amount != null)
                    {
                        cell.Value(amount.Value);
                    }
                    else
                    {
                        cell.Value(BRADEREX.Cash.BL.SR.Report_NA);
                    }

                    if (amounts[i].ambiguous)
                    {
                        cell.Background(COLOR_CHANGED).Comment("Ambiguous setup");
                    }
                    indx++;
                }

                if (HideTotalsCol())
                {
                    return;
                }
                var cell2 = cells.Add()
                    .Formula(IsDayPosition() ? GetTotalsFormula(GetDataStartColumn(), indx - 1, curRowIndex) : GetCoords(indx - 1, curRowIndex))
                    .Enable(false).Format(GetTotalsFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                    .TextAlign(SpreadsheetTextAlign.Right).BorderLeft(ConfigTotalBStyle).BorderRight(ConfigBStyle)
                    .BorderBottom(GetBStyleBuilder(data.HideBottom));
                SetCellStyle(cell2, data.Style);
                cell2.Bold(true);
            });
            curRowIndex++;
            return curRowIndex;
        }

        /// <summary>
        /// Adds a derived row whose every cell is getFormula(cell index) wrapped so that a
        /// spreadsheet error shows Report_NA. The totals cell uses the same formula on its own
        /// column.
        /// </summary>
        protected int AddDeltaRow(SpreadsheetSheetRowFactory rowFactory, CashGridDataItem data, int curRowIndex, int offset, Func<int, string> getFormula, string decimalFormat = null)
        {
            _rowOperators.Add(data.Operator);
            UpdateDataFields(data, 0);

            rowFactory.Add().Cells(cells =>
            {
                var indx = AddDataTechColumns(cells, data, offset, curRowIndex);

                for (var i = 0; i < _columns.Count; i++)
                {
                    SetCellStyle(cells.Add().Formula(GetFormulaWithError(getFormula(indx), '"' + BRADEREX.Cash.BL.SR.Report_NA + '"'))
                        .Enable(false)
                        .BorderRight(ConfigBStyle)
                        .BorderBottom(GetBStyleBuilder(data.HideBottom)).Format(decimalFormat ?? GetDecimalFormat())
                        .VerticalAlign(SpreadsheetVerticalAlign.Middle)
                        .TextAlign(SpreadsheetTextAlign.Right), data.Style, _columnsBackground[i]);
                    indx++;
                }

                if (HideTotalsCol())
                {
                    return;
                }
                var cell = cells.Add()
                    .Formula(GetFormulaWithError(getFormula(indx), '"' + BRADEREX.Cash.BL.SR.Report_NA + '"')).Enable(false)
                    .Format(decimalFormat ?? GetTotalsFormat()).VerticalAlign(SpreadsheetVerticalAlign.Middle)
                    .TextAlign(SpreadsheetTextAlign.Right).BorderLeft(ConfigTotalBStyle).BorderRight(ConfigBStyle)
                    .BorderBottom(GetBStyleBuilder(data.HideBottom));
                SetCellStyle(cell, data.Style);
                cell.Bold(true);
            });
            curRowIndex++;
            return curRowIndex;
        }
        /// <summary>
        /// Returns a two-part format that shows negatives with a dash in the chosen colour, used
        /// for final availability and end balance rows. With two decimals it gives
        /// "#,0.00;[&lt;colour&gt;]\"-\"#,0.00". It returns null when no colour is set, and the
        /// caller then falls back to its own format.
        /// </summary>
        protected string GetCustomDecimalFormat(CashTreeNode row)
        {
            if (row.Value == "FINAL_AVAILABILITY" && _structure.ColorNegFA != SpreadsheetFormatColor.Default)
            {
                return _decimalFormat + ";[" + _structure.ColorNegFA.ToStringEnum() + "]\"-\"" + _decimalFormat;

            }
            if (row.Value == "BAL_END" || row.Value == "BAL_END_PART")
            {
                if (_structure.ColorNegFinal != SpreadsheetFormatColor.Default)
                {
                    return _decimalFormat + ";[" + _structure.ColorNegFinal.ToStringEnum() + "]\"-\"" + _decimalFormat;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds IF(ISERROR(f), error, f), so f appears twice in the formula.
        /// </summary>
        protected static string GetFormulaWithError(string formula, string error)
        {
            return "IF(ISERROR(" + formula + "), " + error + ", " + formula + ")";
        }

        /// <summary>
        /// Joins A1 references to the given rows in one column, putting each row's operator in
        /// front unless it is "+". For example, rows {3, 5} in column 6, where row 5's operator is
        /// "-", give "G4,-G6". Each row index must already have an entry in _rowOperators.
        /// </summary>
        protected string GetEndRowsRange(int col, int[] rows)
        {
            if (rows == null)
            {
                return string.Empty;
            }

            var builder = PooledStringBuilder.Get();

            for (var i = 0; i < rows.Length; i++)
            {
                if (i > 0)
                {
                    builder.Append(',');
                }

                if (_rowOperators[rows[i]] != "+")
                {
                    builder.Append(_rowOperators[rows[i]]);
                }
                builder.Append(GetCoords(col, rows[i]));
            }
            return builder.GetStringAndRelease();
        }
        /// <summary>
        /// Wraps the signed list in SUM. For example, rows {3, 5} give "SUM(G4,-G6)", and an empty
        /// array gives "SUM()".
        /// </summary>
        protected string GetEndFormula(int col, int[] rows)
        {
            if (rows == null)
            {
                return string.Empty;
            }

            var builder = PooledStringBuilder.Get();
            builder.Append("SUM(");
            builder.Append(GetEndRowsRange(col, rows));
            builder.Append(')');
            return builder.GetStringAndRelease();
        }

        /// <summary>
        /// Guards a signed sum so the cell shows Report_NA unless the check holds. The check joins
        /// ISNUMBER of each referenced cell with op (AND or OR), for example
        /// IF(OR(ISNUMBER(G4),ISNUMBER(G6)), SUM(G4,-G6), "…").
        /// </summary>
        protected string GetEndFormulaWithCheck(int col, int[] rows, string op = "AND")
        {
            if (rows == null)
            {
                return string.Empty;
            }

            var total = GetEndRowsRange(col, rows);

            var builder = PooledStringBuilder.Get();
            // Above 85 rows, the check becomes a single ISNUMBER over the whole signed list
            // instead of one test per row.
            if (rows.Length > 85)
            {
                builder.Append("IF(ISNUMBER(");
                builder.Append(total);
            }
            else
            {
                builder.Append("IF(");
                builder.Append(op);
                builder.Append('(');
                for (var i = 0; i < rows.Length; i++)
                {
                    if (i > 0)
                    {
                        builder.Append(',');
                    }
                    builder.Append("ISNUMBER(");
                    builder.Append(GetCoords(col, rows[i]));
                    builder.Append(')');
                }
            }
            builder.Append("), SUM(");
            builder.Append(total);
            builder.Append("), \"").Append(BRADEREX.Cash.BL.SR.Report_NA).Append("\")");
            return builder.GetStringAndRelease();
        }

        /// <summary>
        /// Lists every cell instead of a range. For example, columns 6 to 8 in row 3 give
        /// "SUM(G4,H4,I4)".
        /// </summary>
        private static string GetTotalsFormula(int startCol, int endCol, int row)
        {
            var builder = PooledStringBuilder.Get();
            builder.Append("SUM(");
            for (var i = startCol; i <= endCol; i++)
            {
                if (i > startCol)
                {
                    builder.Append(',');
                }
                builder.Append(GetCoords(i, row));
            }
            builder.Append(')');
            return builder.GetStringAndRelease();
        }

        /// <summary>
        /// Turns zero-based column and row numbers into an A1 reference in base-26 letters. Column
        /// 0 gives "A", 25 gives "Z", 26 gives "AA" and 27 gives "AB", and row 0 becomes 1.
        /// </summary>
        protected static string GetCoords(int col, int row)
        {
            // Adding 1 here and subtracting 1 at the start of each pass treats every letter as 1
            // to 26. That is why 26 becomes "AA" rather than "BA".
            col += 1;
            var builder = PooledStringBuilder.Get();
            do
            {
                col -= 1;
                builder.Insert(0, (char)(65 + col % 26));
                col /= 26;
            } while (col > 0);

            builder.Append(row + 1);
            return builder.GetStringAndRelease();
        }

        /// <summary>
        /// Applies the style's font flags and colours. style must not be null, so every
        /// StyleSettings that the structure supplies must be set.
        /// </summary>
        protected static void SetCellStyle(SpreadsheetSheetRowCellBuilder cell, StyleSettings style, string background = null)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }
            if (style == null)
            {
                throw new ArgumentNullException(nameof(style));
            }

            cell.Bold((style.FStyle & FontStyle.Bold) == FontStyle.Bold)
                .Italic((style.FStyle & FontStyle.Italic) == FontStyle.Italic)
                .Underline((style.FStyle & FontStyle.Underline) == FontStyle.Underline);

            // A column background wins over the style's own background.
            if (!string.IsNullOrEmpty(background))
            {
                cell.Background(background);
            }
            else if (!string.IsNullOrEmpty(style.BackColor))
            {
                cell.Background(style.BackColor);
            }

            if (!string.IsNullOrEmpty(style.ForeColor))
            {
                cell.Color(style.ForeColor);
            }
        }

        /// <summary>
        /// Fills the title from the name when missing. It prefixes the name with an arrow when
        /// deeper groupings exist: "▶ " when preloading, "▼ " when expanded, "► " otherwise. It
        /// then picks a style by level: the group style at level 0, a status style when the level's
        /// grouping is Status, the data style at the last level and the group style in between.
        /// </summary>
        protected void UpdateDataFields(CashGridDataItem data, int groupingLevel, bool isExpanded = false, bool keepName = false)
        {
            if (data == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(data.Title))
            {
                data.Title = data.Name;
            }

            if (!keepName && !string.IsNullOrEmpty(data.Name) &&  groupingLevel < _groupings.Count)
            {
                data.Name = (PreloadAllRows() ? "▶ " : isExpanded ? "▼ " : "► ") + data.Name;
            }

            var style = new StyleSettings();

            if (groupingLevel == 0)
            {
                style = _structure.GroupRow;
            }
            else if (groupingLevel <= _groupings.Count)
            {
                // A status code with no matching style, or a level beyond the groupings, keeps an
                // empty default StyleSettings.
                if (_groupings[groupingLevel - 1].Type == CashGridGroupingType.Status)
                {
                    if (data.Code == CashFlowStatus.Actual.ToStringEnum())
                    {
                        style = _structure.StA;
                    }
                    else if (data.Code == CashFlowStatus.Confirmed.ToStringEnum())
                    {
                        style = _structure.StC;
                    }
                    else if (data.Code == CashFlowStatus.Original.ToStringEnum())
                    {
                        style = _structure.StO;
                    }
                }
                else if (groupingLevel == _groupings.Count)
                {
                    style = _structure.DataRow;
                }
                else
                {
                    style = _structure.GroupRow;
                }
            }
            
            data.Style = style;
            UpdateDataRowStyle(data, groupingLevel);
        }

        /// <summary>
        /// Hook for derived models, called after the level style has been set.
        /// </summary>
        protected virtual void UpdateDataRowStyle(CashGridDataItem data, int groupingLevel)
        {
            
        }

        /// <summary>
        /// Outside balance view, returns the child codes of the top-level node named by the key's
        /// first segment. For example, key "IN;C1" gives the children of node IN. Balance view
        /// returns all structure codes. When nothing matches, it returns an empty array instead of
        /// null.
        /// </summary>
        protected virtual IReadOnlyList<string> GetStrucCodes(string key)
        {
            
            IReadOnlyList<string> res = null;
            if (!IsBalance())
            {
                var currentRow = _strucRows.FirstOrDefault(x => x.Value == key.Split(';')[0]);
                res = currentRow?.Children.Select(x => x.Value).ToList();
            }
            else
            {
                res = _strucCodes;
            }

            return (IReadOnlyList<string>)res?.AsList() ?? Array.Empty<string>();
        }

        /// <summary>
        /// Reads the request's group ids again on each call, so it must run while handling a
        /// request.
        /// </summary>
        protected virtual IList<Tuple<string, IReadOnlyList<Account2Cash>>> GetAccountsGrouped(
            IReadOnlyCollection<Account2Cash> accs, int groupingLevel)
        {
            var gbe = GetGroupingByEntityGroupsFromQf(_accGroupings);
            return CashGridHelper.GetAccountsGrouped(accs, _accGroupings, groupingLevel, gbe);
        }

        /// <summary>
        /// Gets per-period limit values for the filter. In balance view only the account whose code
        /// is accCode is passed.
        /// </summary>
        protected (decimal?, bool)[] GetAuthLimitData(string accCode = null)
        {
            var filter = _qf.GetFilterEntity();
            var accs = _qf.GetAccounts();

            if (IsBalance())
            {
                accs = accs.Where(x => x.Master.Code == accCode).ToArray();
            }

            return IocContainer.Get<IBankContractTermRepository>().GetAuthLimitByCPWFilter(filter, accs, _columns);
        }
#endregion Render

        #region Interface for Remote Client
        /// <summary>
        /// Returns the children of the row with this key. col is the marker column that was
        /// clicked, so col - GetDataOffset() is the level being expanded. The children are styled
        /// one level deeper, and SYSTECH children are marked hidden when the structure hides the
        /// tech row.
        /// </summary>
        public IReadOnlyList<CashGridDataItem> GetData(string key, int col)
        {
            IReadOnlyList<CashGridDataItem> res = null;
            var groupingLevel = col - GetDataOffset();

            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                _dataLoader.PrepareData(_cubeFromDate, _cubeToDate);
                res = _dataLoader.GetDataByKey(key, groupingLevel, GetStrucCodes(key), false);
            });

            foreach (var item in res)
            {
                if (_structure.HideTechRow && item.Code == "SYSTECH")
                {
                    item.IsHidden = true;
                }

                UpdateDataFields(item, groupingLevel + 1);
            }

            return res;
        }

        /// <summary>
        /// Maps dateCol to a period. The column just after the last period is the totals column and
        /// gets a period covering the whole filter range (or the cube day in day position). Any
        /// other column returns no ids. For example, with data starting at 6 and four periods,
        /// column 8 is period 2, 10 is the whole range and 11 returns nothing.
        /// </summary>
        public IReadOnlyList<long> GetIds(string key, int col, int dateCol)
        {
            var groupingLevel = col - GetDataOffset();
            var sparta = dateCol - GetDataStartColumn();
            ICashGridPeriod period = null;

            if (sparta >= 0 && sparta < _columns.Count)
            {
                period = _columns[sparta];
            }
            else if (sparta == _columns.Count)
            {
                period = IsDayPosition() ?
                    new CashDayPositionGridPeriod
                    {
                        StartDate = _cubeToDate,
                        EndDate = _cubeToDate,
                        Step = CashDateStep.Day,
                        Accounts = _qf.GetAccounts().ToList()
                    } :
                    new CashGridPeriod
                    {
                        StartDate = _qf.GetFromDateImpl(),
                        EndDate = _cubeToDate
                    };
            }
            if (period == null)
            {
                return Array.Empty<long>();
            }

            return _dataLoader.GetIdsByKey(period, key, groupingLevel, GetStrucCodes(key));
        }

        /// <summary>
        /// Returns one amount per requested cell, with 0 for cells outside the period columns,
        /// including the totals column. All cells are read inside one transaction after one
        /// PrepareData.
        /// </summary>
        public decimal[] GetAmounts(CashCellData[] cells)
        {
            if (cells == null)
            {
                throw new ArgumentNullException(nameof(cells));
            }
            var result = new decimal[cells.Length];

            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                _dataLoader.PrepareData(_cubeFromDate, _cubeToDate);

                for (var i = 0; i < cells.Length; i++)
                {
                    result[i] = 0;
                    var gl = cells[i].col - GetDataOffset();
                    var sparta = cells[i].dateCol - GetDataStartColumn();
                    if (sparta >= 0 && sparta < _columns.Count)
                    {
                        result[i] = _dataLoader.GetAmountsByKey(cells[i].key, gl, GetStrucCodes(cells[i].key))[sparta];
                    }
                }
            });
            return result;
        }

        /// <summary>
        /// The level is worked out from the marker column in the same way as GetData.
        /// </summary>
        public IEntityWithCode GetCode(string key, int col, out CashFlowStatus status)
        {
            var sparta = col - GetDataOffset();
            return _dataLoader.GetCodeByKey(key, sparta, GetStrucCodes(key), out status);
        }

        /// <summary>
        /// Columns outside the periods fall back to the report date in day position and the from
        /// date otherwise.
        /// </summary>
        public DateTime GetDate(int dateCol)
        {
            var sparta = dateCol - GetDataStartColumn();

            if (sparta < 0 || sparta >= _columns.Count)
            {
                return IsDayPosition() ? _qf.GetDateImpl() : _qf.GetFromDateImpl();
            }
            return _columns[sparta].StartDate;
        }

        public Account2Cash GetAccount(string key, int dateCol)
        {
            return GetAccounts(key, dateCol).FirstOrDefault();
        }

        /// <summary>
        /// In day position, returns the accounts of the clicked period, which must be a
        /// CashDayPositionGridPeriod. In balance view, returns the accounts whose code is the key's
        /// first segment. Otherwise, and for day position columns outside the periods, it returns
        /// all filter accounts.
        /// </summary>
        public IReadOnlyCollection<Account2Cash> GetAccounts(string key, int dateCol)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (IsDayPosition())
            {
                var sparta = dateCol - GetDataStartColumn();

                if (sparta >= 0 && sparta < _columns.Count)
                {
                    return ((CashDayPositionGridPeriod)_columns[sparta]).Accounts;
                }
            }
            else if (IsBalance())
            {
                var accCode = key.Split(';')[0];

                return _qf.GetAccounts().Where(a => a.Master.Code == accCode).ToArray();
            }

            return _qf.GetAccounts();
        }

        public decimal GetRate(Currency currencyTo, TrxDirection direction)
        {
            return _rateProvider.GetRate(currencyTo, direction);
        }

        public CashGridType GetStrucType()
        {
            return _structure.Type;
        }

        /// <summary>
        /// Builds a locator for the cell showing a flow: the top-level node (or the account code in
        /// balance view), one ';' segment per grouping, then "#" plus the level column and "#" plus
        /// the period column. For example, with one Code grouping and one marker column,
        /// "IN;C1#2#5" points at period 0. It returns null when no top-level node holds the flow's
        /// code.
        /// </summary>
        public string GetFlowCellHash(CashFlow flow)
        {
            if (flow == null)
            {
                throw new ArgumentNullException(nameof(flow));
            }

            // Only top-level nodes whose direct children include the flow code are matched.
            var curRow = _strucRows.FirstOrDefault(x => x.Children != null && x.Children.Any(c => c.Value == flow.FlowCode?.Code));

            if (curRow == null)
            {
                return null;
            }

            StringBuilder hash = PooledStringBuilder.Get()
                .Append(IsBalance() ? flow.Account?.Master.Code : curRow.Value);

            foreach (var g in _groupings)
            {
                if (g.Type == CashGridGroupingType.Code)
                {
                    hash.Append(';').Append(flow.FlowCode.Code);
                }
                else if (g.Type == CashGridGroupingType.SubCategory)
                {
                    hash.Append(';').Append(flow.FlowCode.FlowSubcategory.Code);
                }
                else if (g.Type == CashGridGroupingType.Status)
                {
                    hash.Append(';').Append(flow.Status.ToStringEnum());
                }
            }

            // Same col value that GetData would need for the deepest grouping level.
            var row = _groupings.Count + GetDataOffset();
            var date = (_qf.GetDateTypeImpl() == CashDateType.Value ? flow.ValueDate.Date : flow.TrnDate.Date);
            // A date or account outside every period gives -1, and the locator then names the
            // column just before the first period.
            var sparta = IsDayPosition() ? _columns.FindIndex(x => ((CashDayPositionGridPeriod)x).Accounts.Any(a => a.Id == (flow.Account?.Id ?? 0))) : _columns.FindIndex(x => x.StartDate <= date && x.EndDate >= date);

            sparta += GetDataStartColumn();
            hash.Append('#').Append(row.ToStringInvariant()).Append('#').Append(sparta.ToStringInvariant());

            return hash.GetStringAndRelease();
        }
        #endregion

        #region PrepareData
        /// <summary>
        /// Used only in collapsed mode. It loads each level's children recursively and stores them
        /// in _data under their row key, so GetGridDataJSON can send them without more requests. In
        /// expand-all or preload mode it only sets the name without an arrow.
        /// </summary>
        private void PrepareClientData(CashGridDataItem data, string key, int groupingLevel)
        {
            if (_structure.HideTechRow && data.Code == "SYSTECH")
            {
                data.IsHidden = true;
            }

            // The recursion stops at the last grouping level, because deeper items have no
            // children to load.
            if (!_qf.ExpandAll() && !PreloadAllRows() && _groupings.Count > groupingLevel)
            {
                var childKey = key + (string.IsNullOrEmpty(key) ? "" : ";") + data.Code;
                var childs = _dataLoader.GetDataByKey(childKey, groupingLevel,
                    GetStrucCodes(childKey), false);

                if (childs.Count > 0)
                {
                    foreach (var child in childs)
                    {
                        PrepareClientData(child, childKey, groupingLevel + 1);
                    }
                    UpdateDataFields(data, groupingLevel);
                    _data.Add(new CashGridData { id = childKey, items = childs.AsList() });
                }
                else
                {
                    UpdateDataFields(data, groupingLevel, false, true);
                }
            }
            else
            {
                UpdateDataFields(data, groupingLevel, false, true);
            }
        }
        #endregion
    }
}
