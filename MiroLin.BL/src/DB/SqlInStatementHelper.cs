/*
 * Rewrites SQL command text so that IN lists longer than MaxInParamsCount read their values from a
 * temporary table. PrepareForInStatement finds each ' in (' list and turns an oversized one, or
 * the values of its @parameters, into a quote-marked fragment holding a create-and-insert script,
 * a separator and a 'select val from #tempN' subquery. GetExtraQueries then moves each script into
 * its own SqlCommand with the values in one parameter and strips the markers so only the subquery
 * remains. Those commands must run before the main one. The limit, a name counter and a
 * regex-count cache are static and shared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.BL.DB
{
    /// <summary>
    ///     Помощник для обработки IN-выражний типа 'IN (1,2,...)'
    /// </summary>
    public static class SqlInStatementHelper
    {
        /// <summary>
        ///     Для того чтобы не обрабатывать сложным образом sql код необходимо его отметить этим маркером
        /// </summary>
        public const string NO_IN_PROCESSING_SUFFIX = "/*-NO_IN_REPLACE-*/";

        //--------------------------------------------------------------------------
        // CONSTANTS
        //--------------------------------------------------------------------------

        private const string TEMP_PREFIX = "temp";

        /// <summary>
        /// The begin and end markers start and end with a quote, so a whole generated fragment
        /// stays one SQL string literal until GetExtraQueries or Clean removes the markers.
        /// </summary>
        private const string SQL_IN_STATEMENT_BEG = "'<--@";

        private const string SQL_IN_STATEMENT_END = "@-->'";

        /// <summary>
        /// Splits a temp-table fragment into the create-and-insert script before it and the
        /// replacing subquery after it.
        /// </summary>
        private const string TEMP_TABLE_SEPARATOR = "!--!";

        /// <summary>
        ///     Number must be less than 2100 min -1
        /// </summary>
        private static int _maxInIn = -42;

        /// <summary>
        ///     Holds number of created temp tables - for getting unique names
        /// </summary>
        private static int _tmpCountGlobal = 0;

        /// <summary>
        ///     Колонка для перечислений
        /// </summary>
        private const string COL_NAME = "val";

        #region Props & properties

        /// <summary>
        /// CleanupCache does nothing until the regex cache holds more than this many entries.
        /// </summary>
        public static int CacheSize { get; set; } = 10000;
        /// <summary>
        /// Entries unused for longer than this many seconds (1800 by default) are dropped once
        /// cleanup runs.
        /// </summary>
        public static int CacheLifeTimeInSec { get; set; } = 30 * 60; // 30 min

        /// <summary>
        ///     Количество параметров, при котором создается новая хранимка
        /// </summary>
        public static int MaxInParamsCount
        {
            get
            {
                // -42 marks the limit as not yet loaded; the first read takes it from
                // ISqlInMaxSizeSetting and keeps it until the setter or ResetMaxInParamsCount
                // changes it.
                if (_maxInIn == -42)
                {
                    _maxInIn = IocContainer.Get<ISqlInMaxSizeSetting>().Value;
                }
                return _maxInIn;
            }
            set
            {
                // Accepts 0 up to FUNC_PARAMS_MAX_COUNT inclusive; at 0 every non-empty IN list
                // goes to a temp table, because UseTempTable and ReplaceInValues compare with a
                // strict greater-than.
                if (value < 0 || value > SqlServerLimits.FUNC_PARAMS_MAX_COUNT)
                {
                    throw new ArgumentException(
                        string.Format("value must be more than 0 and less than sql server limit"),
                        "value");
                }
                _maxInIn = value;
            }
        }

        #endregion Props & properties

        public static void ResetMaxInParamsCount()
        {
            // Puts the sentinel back so the next read of MaxInParamsCount fetches the setting
            // again.
            _maxInIn = -42;
        }

        

        #region Public methods

        
        /// <summary>
        /// Local temp names come from the caller's id, so id 3 gives temp3; global temp names use a
        /// shared counter incremented atomically, ignoring the id, so names stay unique across
        /// commands.
        /// </summary>
        public static string GetDefaultTableName(int tmpTableId)
        {
            //заменяем global на not global temp
            return TEMP_PREFIX + (TempTablesManager.IsGlobalTemp ? System.Threading.Interlocked.Increment(ref _tmpCountGlobal).ToStringInvariant() : tmpTableId.ToStringInvariant());
        }

        /// <summary>
        /// Returns the marker-wrapped fragment, not plain SQL, so the text it is placed into must
        /// still pass through PrepareAndGetExtraCommands. With colType null the type comes from the
        /// first element, which fails if that element is null.
        /// </summary>
        public static string GetInStatement(IList values, string tableName,System.Type colType=null)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            if (values.Count == 0)
            {
                throw new ArgumentOutOfRangeException("values");
            }
            var valuesRes = new object[values.Count];
            values.CopyTo(valuesRes, 0);
            colType = colType ?? valuesRes[0].GetType();
            var res = GetStatementFullInfo(valuesRes, colType, tableName);
            return res.Result;
        }

        /// <summary>
        /// Items are split on commas, so a value that itself contains a comma becomes two items.
        /// </summary>
        public static string GetInStatement(string values, string tableName, System.Type colType = null)
        {
            if (values == null) throw new ArgumentNullException("values");
            var res = GetFullInStatement(values, tableName, colType);
            return res.Result;
        }

        private static FullInInfo GetFullInStatement(string values, string tableName, System.Type colType = null)
        {
            var items = values.Split(',');
            if (items.Length == 0)
            {
                throw new ArgumentOutOfRangeException("values");
            }
            for (int i = 0; i < items.Length; i++)
            {
                // Spaces and then quotes are trimmed, so " 'abc' " becomes abc.
                items[i] = items[i].Trim().Trim('\'');
            }
            // Only the first item decides the column type of the whole list.
            colType = colType ?? DetectColTypeFromString(items[0]);
            return GetStatementFullInfo(items, colType, tableName);
        }

        /// <summary>
        /// Changes the command in place and returns the commands that create and fill the temp
        /// tables its rewritten subqueries read; those must run first. PrepareForInStatement has to
        /// come before GetExtraQueries, since the second acts only on the markers the first
        /// inserts.
        /// </summary>
        public static IReadOnlyCollection<DbCommand> PrepareAndGetExtraCommands(DbCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (string.IsNullOrEmpty(command.CommandText) || command.CommandText.StartsWith(NO_IN_PROCESSING_SUFFIX, StringComparison.InvariantCulture))
            {
                return new List<DbCommand>(0);
            }

            PrepareForInStatement(command);
            return GetExtraQueries(command);
        }

        /// <summary>
        /// Такая необходимость появилась из-за того что COMMIT работает не корректно для SqlConnection при наличии в команде
        /// специальных sql блоков для временных таблиц.
        /// </summary>
        /// <param name="command"></param>
        public static void PrepareAsOneCommand(DbCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (command.CommandText.StartsWith(NO_IN_PROCESSING_SUFFIX, StringComparison.InvariantCulture))
            {
                return;
            }

            // Rewrites the command and takes its scripts out as separate commands, which are
            // folded back in below.
            var extraCommands = PrepareAndGetExtraCommands(command);
            if (extraCommands.Count == 0)
            {
                return;
            }

            foreach (var sqlCommand in
                extraCommands.Select(sql => sql.Parameters).Where(p => p != null))
            {
                for (int i = 0; i < sqlCommand.Count; i++)
                {
                    var parameter = sqlCommand[i];
                    // Each extra parameter is copied by name and value only, so SqlParameter
                    // infers its type from the value again.
                    command.Parameters.Add(new SqlParameter(parameter.ParameterName, parameter.Value));
                }
            }
            // Scripts go first, joined by newlines, so the temp tables exist before the main query
            // runs in the same batch.
            command.CommandText = string.Join(Environment.NewLine, extraCommands.Select(sql => sql.CommandText))
                                  + Environment.NewLine + command.CommandText;
        }

        private static FullInInfo GetStatementFullInfo (object[] values, System.Type colType, string tableName)
        {
            var res = new FullInInfo()
            {
                IsTempTableUsed = false
            };
            // Distinct uses each value's default equality. Only the temp-table path uses it, since
            // the temp column is a primary key and a repeated value would make the insert fail;
            // the inline path keeps duplicates.
            var distinctCategories = values.Distinct();
            // The count includes duplicates, so with a limit of 1000 a list of 1001 values with
            // only 10 distinct still goes to a temp table.
            if (UseTempTable(values))
            {
                var tmpTableName = tableName;
                res.TableName = tmpTableName;
                // The ParamName getter adds its prefix, so table name temp1 gives parameter
                // @to_long_in_temp1.
                res.ParamName = tmpTableName;
                res.IsTempTableUsed = true;
                res.ParamValue = string.Join(",", distinctCategories);
                
                var tempTableScript = GetTempTableScript(res.ParamValue, res.TableName, colType);
                // For long values 1,2 and table temp1 this yields the create and insert script for
                // #temp1, the separator and 'select val from #temp1', all with quotes doubled and
                // wrapped in the markers.
                res.Result = PrepareToInsert(tempTableScript + TEMP_TABLE_SEPARATOR + GetSubqueryTempTable(tmpTableName,colType));
            }
            else
            {
                // Inline lists are wrapped in the markers too; GetExtraQueries later strips them
                // and leaves only the list.
                res.Result = PrepareToInsert(GetSubqueryRegular(values,colType));
            }
            return res;
        }

        private static string GetTempTableScript(string value, string tableName, System.Type colType)
        {
            // The created table has one primary-key column named val, filled by splitting the
            // comma-joined value string with SplitString.
            return TempTablesManager.GetCreateTableWithOneColScript(tableName,colType,COL_NAME) + TempTablesManager.GetInsertScript(tableName, value);
        }

        /// <summary>
        /// Строковые значения, идентификаторы и даты заворачиваются в апострофы, остальные значения перечисляются как есть.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="colType"></param>
        /// <returns></returns>
        private static string GetSubqueryRegular(object[] values, System.Type colType)
        {
            // Types missing from SqlHelper's map come back as NVarChar and are therefore quoted.
            var dbType = SqlHelper.GetDbType(colType);
            switch (dbType)
            {
                case System.Data.SqlDbType.Char:
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NText:
                case System.Data.SqlDbType.NVarChar:
                case System.Data.SqlDbType.UniqueIdentifier:
                case System.Data.SqlDbType.DateTime:
                case System.Data.SqlDbType.SmallDateTime:
                case System.Data.SqlDbType.Timestamp:
                case System.Data.SqlDbType.VarChar:
                case System.Data.SqlDbType.Text:
                case System.Data.SqlDbType.Date:
                case System.Data.SqlDbType.Time:
                case System.Data.SqlDbType.DateTime2:
                case System.Data.SqlDbType.DateTimeOffset:
                    // Embedded quotes are doubled, so it's becomes 'it''s'.
                    return string.Join(",", values.Select(v => string.Format("'{0}'", Convert.ToString(v)?.Replace("'", "''"))));
            }
            // Numeric and other values are joined with their invariant-culture string output.
            return string.Join(",", values.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
        }

        private static string GetSubqueryTempTable(string tableName, System.Type colType)
        {
            // tableName is a base name such as temp1, so a string column gives 'select val COLLATE
            // DATABASE_DEFAULT from #temp1' and other types omit the collation.
            return "select " + COL_NAME + " " + (colType == typeof(string) ? SqlHelper.COLLATION_EXPR : string.Empty) + " from " + TempTablesManager.TEMP_PREFIX + tableName;
        }

        private static string PrepareToInsert(string statement)
        {
            // Doubling every quote keeps the fragment one valid string literal between the
            // markers; Clean halves them again.
            return SQL_IN_STATEMENT_BEG + statement.Replace("'", "''") + SQL_IN_STATEMENT_END;
        }

        private static bool UseTempTable(object[] values)
        {
            // Strictly greater: with a limit of 1000, exactly 1000 values stay inline and 1001 do
            // not.
            return values.Length > MaxInParamsCount;
        }

        /// <summary>
        ///     Получение типа колонки из строки
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static System.Type DetectColTypeFromString(string value)
        {
            // GUID is tried before long, so a numeric string becomes long, a GUID string Guid and
            // anything else string.
            if (Guid.TryParse(value, out _))
            {
                return typeof(Guid);
            }
            if (long.TryParse(value, out _))
            {
                return typeof(long);
            }
            return typeof(string);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        private static long GetTimeInSecFromStart() => (long)(DateTimeHelper.Now.ToUniversalTime() - _start).TotalSeconds;

        /// <summary>
        /// Matches whitespace, IN in any case, optional whitespace and an opening parenthesis. The
        /// required leading whitespace keeps words like join( from matching, but matches inside
        /// comments or string literals are found too.
        /// </summary>
        private static readonly Regex _regex =
            new Regex(@"(\s)in(\s{0,}\()", RegexOptions.IgnoreCase);

        /// <summary>
        /// Keyed by the command text's hash code, it stores how many IN matches a text had, so
        /// texts with none skip the regex on later calls.
        /// </summary>
        private static readonly SimpleCache<int, MatchCountUsage> _regexResCache =
            new SimpleCache<int, MatchCountUsage>(nameof(SqlInStatementHelper) + "#" + nameof(_regexResCache),
                true);

        /// <summary>
        /// Fixed reference point for cache timestamps.
        /// </summary>
        private static readonly DateTime _start = new DateTime(2019, 04, 18).ToUniversalTime();

        /// <summary>
        /// Lazy match, so each begin and end marker pair is found separately even when several
        /// fragments share one line.
        /// </summary>
        private static readonly Regex _specialActionsRegex =
            new Regex(@"'<--@(.+?)@-->'");

        /// <summary>
        /// Сведения о найденных соответствиях.
        /// </summary>
        [DebuggerDisplay("MatchCount = {MatchCount}; UsageCount = {UsageCount}")]
        private readonly struct MatchCountUsage
        {
            /// <summary>
            /// Количество найденных в тексте соответствий (без учета комментариев и т.д.)
            /// </summary>
            public readonly int MatchCount;
            /// <summary>
            /// Количество попыток использования.
            /// </summary>
            public readonly int UsageCount;
            /// <summary>
            /// Время последней попытки использования в секундах с начала (<see cref="_start"/>)
            /// Нужен для очистки устаревших записей кэша.
            /// </summary>
            public readonly long LastUsageTime;

            public MatchCountUsage(int matchCount, int usageCount, long lastUsageTime)
            {
                MatchCount = matchCount;
                UsageCount = usageCount;
                LastUsageTime = lastUsageTime;
            }
        }

        private static void CleanupCache()
        {
            // Above the limit only entries unused for more than CacheLifeTimeInSec are removed, so
            // a cache full of recent entries stays above CacheSize.
            if (_regexResCache.Count <= CacheSize)
                return;
            var now = GetTimeInSecFromStart();
            foreach (var key in _regexResCache.Where(kvp => (now - kvp.Value.LastUsageTime) > CacheLifeTimeInSec)
                .Select(kvp => kvp.Key))
            {
                _regexResCache.TryRemove(key, out _);
            }
        }

        private static MatchCollection GetMatches(string commandText)
        {
            var hashCode = commandText.GetHashCode();
            MatchCollection matches = null;
            if (_regexResCache.TryGetValue(hashCode, out var matchCount))
            {
                // A cached count of zero leaves matches null, which PrepareForInStatement treats
                // as no IN lists; otherwise the regex runs again, because only the count is
                // cached.
                if (matchCount.MatchCount > 0)
                {
                    matches = _regex.Matches(commandText);
                    _regexResCache.TryUpdate(hashCode, new MatchCountUsage(matches.Count, matchCount.UsageCount + 1, GetTimeInSecFromStart()), matchCount);
                }
            }
            else
            {
                // First sight of this text: run the regex and record its count with one usage.
                matches = _regex.Matches(commandText);
                _regexResCache.TryAdd(hashCode, new MatchCountUsage(matches.Count, 1, GetTimeInSecFromStart()));
            }

            // Runs on every call, whether or not the cache changed.
            CleanupCache();
            return matches;
        }
        private static void PrepareForInStatement(DbCommand command)
        {
            var matches = GetMatches(command.CommandText);
            if (matches == null || matches.Count == 0)
                return;

            // tableId is shared by all lists in this command and passed by ref, so successive
            // replaced lists get temp1, temp2 and so on.
            var tableId = 0;
            for (var i = 0; i < matches.Count; i++) { 
                //когда в select много (). Тогда последовательность меняется.
                //например was select (select IN (select count (IN)) where a IN (2,3)) where c in (4,5)
                //matches выдаст отсортированный массив. надо в нем перепроверять регуляркой позицию.
                matches = _regex.Matches(command.CommandText);
                // Positions come from fresh matches because every replacement changes the text and
                // shifts later indices; i keeps counting through the new collection.
                var inPosBeg = matches[i].Index;
                // The segment examined runs from this IN to the start of the next one, or to the
                // end of the text for the last.
                var inPosEnd = command.CommandText.Length;
                if (i + 1 != matches.Count) //когда не последняя - сравниваем с началом следующей
                {
                    inPosEnd = matches[i + 1].Index;
                }
                int startIndex, endIndex;

                var inPart = command.CommandText.Substring(inPosBeg, inPosEnd - inPosBeg);
                // When the next IN sits inside this list's parentheses the segment has no closing
                // parenthesis and is skipped: in 'a in (select b from t where c in (1,2))' only
                // the inner (1,2) is processed.
                if (IsFullInContainsInString(inPart,out startIndex,out endIndex))
                {
                    //чтобы убрать скобки
                    var lenWithoutParens = endIndex - startIndex;
                    // startIndex was relative to the segment; the length excludes both
                    // parentheses.
                    startIndex = inPosBeg + startIndex;
                    ReplaceInValues(command, startIndex, lenWithoutParens, ref tableId);
                }
            }
        }

        /// <summary>
        /// Returns positions within sql just after the first '(' and at its matching ')': for ' in
        /// (1,2)' startIndex is 5 and endIndex 8, so the list is 1,2. Parentheses inside string
        /// literals are counted too.
        /// </summary>
        private static bool IsFullInContainsInString(string sql, out int startIndex, out int endIndex)
        {
            var beginFound = false;
            var numberOfParentheses = 0;
            startIndex = -1;
            endIndex = -1;
            for (var i = 0; i < sql.Length; i++)
            {
                var c = sql[i];
                if (c == '(')
                {
                    numberOfParentheses++;
                    beginFound = true;
                    startIndex = startIndex < 0 ? i + 1 : startIndex; //первая вхождение скобки
                }
                if (c == ')')
                {
                    numberOfParentheses--;
                    beginFound = true;
                }
                if (beginFound)
                {
                    if (numberOfParentheses == 0)
                    {
                        endIndex = i;
                        return true;
                    }
                    // A ')' seen before any '(' drives the count below zero.
                    if (numberOfParentheses < 0) //т.к. не закрыта скобка
                        return false;
                }
            }
            return false;
        }

        private static void ReplaceInValues(DbCommand command, int startPosition, int length, ref int tableId)
        {
            // temp keeps the exact list text so it can be replaced in the command later, while
            // match may be swapped for parameter values below.
            var temp = command.CommandText.Substring(startPosition, length);
            var match = temp;
            //если у нас такое выражение [ident] in (select val from [temp_...]) Т.е. это не набор элементов
            //а отдельный запрос. А у нас в первом и единственном элементе есть ключ
            if(match.StartsWith(SQL_IN_STATEMENT_BEG, StringComparison.InvariantCulture))
            {
                return;
            }
            // The lowercased items serve only for counting and matching parameter names; the
            // unchanged text in match is what gets parsed.
            var values = match.ToLowerInvariant().Split(',').Select(v => v.Trim()).ToArray(); 
            var matchesCount = values.Length;
            // A list within the limit stays inline untouched.
            if (matchesCount <= MaxInParamsCount)
                return;

            System.Type colType = null; //автоматом определится
            // The parameter path applies only when the command has more parameters than the limit
            // and the first item is a parameter name.
            if (command.Parameters.Count > MaxInParamsCount            
                && values[0][0] == '@' //если первый элемент - имя параметра, то значения надо взять из parameters
            )
            {
                //нужно проверить судя по первому элементы - есть ли все остальные в команде.
                var commandParams = new List<DbParameter>();
                var hashedValues = new HashSet<string>(values);
                //возможно слишком долго
                for (var i = 0; i < command.Parameters.Count; i++)
                {
                    if (hashedValues.Contains(command.Parameters[i].ParameterName.ToLowerInvariant()))
                    {
                        commandParams.Add(command.Parameters[i]);
                    }
                }
                // Every name must be found; if the list repeats a name, the set holds fewer names
                // than the list has items, the counts differ and the list text is used as is.
                if(commandParams.Count == values.Length)
                {
                    // Values are joined in the command's parameter order, which need not follow
                    // the order of the list.
                    match = string.Join(",", commandParams.Select(x => x.Value));
                    var p =commandParams[0] as SqlParameter;
                    if(p!=null)
                    {
                        // The first parameter's SQL type sets the column type; a parameter that
                        // isn't a SqlParameter leaves colType null, so the type is read from the
                        // first value.
                        colType = SqlHelper.GetColType(p.SqlDbType);
                    }
                    //удаляем найденные параметры
                    foreach (var commandParam in commandParams)
                    {
                        // These parameters are removed because their values now travel in the
                        // single list parameter added below.
                        command.Parameters.Remove(commandParam);
                    }
                }


            }

            // Numbers are skipped while the name appears anywhere in the text, so if temp1 is
            // already mentioned the next candidate is temp2.
            var tableName = GetDefaultTableName(++tableId);
            //проверка имени на уникальность
            while (command.CommandText.Contains(tableName))
            {
                tableName = GetDefaultTableName(++tableId);
            }

            var res = GetFullInStatement(match, tableName,colType);

            // One parameter carries the distinct comma-joined values, for example
            // @to_long_in_temp1 with value 1,2,3.
            command.Parameters.Add(new SqlParameter(res.ParamName, res.ParamValue));
            // In Result the value string sits inside SplitString as ''1,2,3'', its own quotes
            // doubled twice, so it is swapped for the parameter name before the list text is
            // replaced; the list's parentheses stay around the marked fragment.
            command.CommandText = command.CommandText.Replace(temp,
                                                              res.Result.Replace("''" + res.ParamValue.Replace("'", "''''") + "''", res.ParamName));
        }

        private static IReadOnlyCollection<DbCommand> GetExtraQueries(DbCommand command)
        {
            var commandText = command.CommandText;
            var extraCommands = new List<DbCommand>();
            var tempTables = new List<string>();
            var matches = _specialActionsRegex.Matches(commandText);

            for (int i = 0; i < matches.Count; i++)
            {
                string curTemp;
                if (matches[i].Value.Contains(TEMP_TABLE_SEPARATOR))
                {
                    int startPos = matches[i].Value.IndexOf(SQL_IN_STATEMENT_BEG, StringComparison.Ordinal);
                    int endPos = matches[i].Value.IndexOf(TEMP_TABLE_SEPARATOR, StringComparison.Ordinal) + TEMP_TABLE_SEPARATOR.Length;
                    string value = matches[i].Value.Substring(startPos, endPos - startPos);
                    string cleanedSql = Clean(value);

                    curTemp = cleanedSql.Split(';')[0]; // sql create temp table
                    // Fragments creating the same table yield one extra command, while the Replace
                    // below still strips every copy of the script.
                    if (tempTables.All(t => t != curTemp))
                    {
                        tempTables.Add(curTemp);
                        var tmpCommand = GetCommand(cleanedSql, command);
                        // The extra command gets a new SqlConnection built from the same
                        // connection string, not the command's own connection object.
                        if (command.Connection != null)
                            tmpCommand.Connection = new SqlConnection(command.Connection.ConnectionString);

                        extraCommands.Add(tmpCommand);
                    }

                    commandText = commandText.Replace(value, SQL_IN_STATEMENT_BEG);
                }
            }

            // Markers are stripped one fragment at a time and the text is re-scanned after each,
            // because positions shift, until none remain; a temp-table fragment becomes 'select
            // val from #temp1' and an inline one its bare list.
            matches = _specialActionsRegex.Matches(commandText);

            while (matches.Count > 0)
            {
                var match = matches[0];
                commandText = commandText.Remove(match.Index, match.Length)
                    .Insert(match.Index, Clean(match.Value));
                matches = _specialActionsRegex.Matches(commandText);
            }

            command.CommandText = commandText;
            return extraCommands;
        }

        /// <summary>
        /// Builds the extra command from one cleaned script: text before the first ';' is the
        /// create statement, whose third word is the table name, and the text after it is the
        /// insert.
        /// </summary>
        private static SqlCommand GetCommand(string sql, DbCommand command)
        {
            var tempCommand = new SqlCommand();
            var queries = sql.Split(';');

            var tableText = queries[0];
            var parameters = queries[1];

            var cleanOrigin = sql;
            var tmpTableName = tableText.Split(' ')[2].Trim();
            var atPos = parameters.IndexOf("@", StringComparison.Ordinal);

            // An '@' in the insert means ReplaceInValues already put in a parameter name, read up
            // to the next comma; its value moves from the main command to the new one, and a
            // missing parameter throws.
            if (atPos != -1)
            {
                var commaPos = parameters.IndexOf(",", atPos, StringComparison.Ordinal);
                var paramName = parameters.Substring(atPos, commaPos - atPos);

                if (command.Parameters.Contains(paramName))
                {
                    var parameter = command.Parameters[paramName];
                    tempCommand.CommandText = cleanOrigin;
                    tempCommand.Parameters.Add(new SqlParameter(paramName, parameter.Value));
                    command.Parameters.Remove(parameter);
                    return tempCommand;
                }
                throw new KeyNotFoundException("Cannot found value for param " + paramName);
            }
            else
            {
                // Otherwise the literal is still inline: for SplitString('1,2,3', ',')
                // literalStart is at the opening quote and literalEnd just past the closing one,
                // so the value is 1,2,3 with doubled quotes halved, and the literal is replaced by
                // a parameter named after the table.
                var literalStart = sql.IndexOf("('", tableText.Length, StringComparison.Ordinal) + 1;
                var literalEnd = sql.LastIndexOf("', ','", StringComparison.Ordinal) + 1;

                var matchedValueOnSelect = sql.Substring(literalStart + 1, literalEnd - literalStart - 2)
                    .Replace("''", "'");

                var paramName = FullInInfo.GetParamName(tmpTableName);
                cleanOrigin = sql.Substring(0, literalStart) + paramName + sql.Substring(literalEnd);
                tempCommand.CommandText = cleanOrigin;
                tempCommand.Parameters.Add(new SqlParameter(paramName, matchedValueOnSelect));
                return tempCommand;
            }
        }

        /// <summary>
        /// Markers go first, then doubled quotes are halved, reversing PrepareToInsert.
        /// </summary>
        private static string Clean(string sql)
        {
            return sql.Replace(SQL_IN_STATEMENT_BEG, "")
                .Replace(TEMP_TABLE_SEPARATOR, "")
                .Replace(SQL_IN_STATEMENT_END, "")
                .Replace("''", "'");
        }

        #endregion Public methods

        /// <summary>
        /// Информация в случае создания параметров запросов
        /// </summary>
        private class FullInInfo
        {
            private const string PARAM_PREFIX = "to_long_in_";
            private string _paramName;

            public static string GetParamName(string tableName)
            {
                // Leading '#' characters are dropped, so #temp1 and ##temp1 both give
                // @to_long_in_temp1.
                tableName = tableName.TrimStart(new char[] { '#' });
                return "@" + PARAM_PREFIX + tableName;
            }

            public string TableName { get; set; }
            public string ParamName {
                get
                {
                    if (_paramName.StartsWith("@" + PARAM_PREFIX, StringComparison.InvariantCulture))
                    {
                        return _paramName;
                    }

                    if (_paramName.StartsWith("@", StringComparison.InvariantCulture))
                    {
                        return "@" + PARAM_PREFIX + _paramName.Substring(1);
                    }
                    
                    return "@" + PARAM_PREFIX + _paramName;
                }
                set
                {
                    _paramName = value;
                }
            }
            public string ParamValue { get; set; }
            public string Result { get; set; }
            public bool IsTempTableUsed { get; set; }
        }
    }
}
