/*
 * Compiles a reconciliation rule's definition into SQL for one side of the comparison, then
 * selects that side's candidate records into a temp table. Dotted access paths become column
 * expressions, and the tables they pass through are added as join descriptors to a tree rooted at
 * the side's EntPathDescr; one alias counter on the root numbers every join. Criterion and filter
 * scripts are rewritten by substituting rule parameter values and prepared criterion expressions.
 * FilterData then combines the descriptor tree, the prepared criteria, sortings and filters, and
 * exclusion conditions into one SELECT that it runs through TmpTHelper. Criteria must be in the
 * helper before PrepareFilter runs, and all paths must be resolved before FilterData builds the
 * FROM clause.
 */
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tools;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.UDF;
using NHibernate.Envers.Query.Criteria;
using Quartz;
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate.Criterion;
using System.Security.Principal;
using NHibernate;
using System.Text;
using System.Text.RegularExpressions;
using NHibernate.Mapping;

namespace MiroLin.Tech.BL.RecEngine
{
    public partial class RcnEngineBase<TEnt1, TId1, TEnt2, TId2, TProcess, TProc2Rule, TProcessPrms, TProcess2Params, TRule, TPrm, TRes, TEnt1Link, TEnt2Link, TStatistics, TAccount, TElement>
        : RcnEngineBaseNS, IRcnEngine<TProcessPrms>
            where TEnt1 : EntityVersioned<TId1>
            where TId1 : IEquatable<TId1>
            where TEnt2 : EntityVersioned<TId2>
            where TId2 : IEquatable<TId2>
            where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
            where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>, new()
            where TProcessPrms : RcnProcessParamsBase<TProcessPrms, TProcess2Params, TProcess, TRule, TProc2Rule, TAccount>
            where TProcess2Params : RcnProc2ParamsBase<TProcess, TProcessPrms>
            where TRule : RcnRuleBaseA<TRule, TPrm>
            where TPrm : RcnRuleParamBase<TPrm, TRule>
            where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
            where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
            where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
            where TStatistics : RcnEngineStatisticsBase<TProcess, TRule>, new()
            where TAccount : Entity<Int64>
            where TElement : RcnRuleElementBase<TRule>
    {
        /// <summary>
        /// Turns a script of the form "(TypeName)expression" into a SQL CAST. The text between the
        /// first character and the first ')' is parsed as a ReturnType member name, and everything
        /// after that ')' becomes the cast operand. Null or empty input, or an empty name as in
        /// "()x", yields an empty string. A name that is not a ReturnType member makes Enum.Parse
        /// throw.
        /// </summary>
        private static String PrepareAdvancedCriteriaScript(String script)
        {
            if (script.IsNullOrEmpty())
                return String.Empty;

            var scrTmp = script.Substring(script.IndexOf(')') + 1,
                script.Length - (script.IndexOf(')') + 1));
            var type = script.Substring(1, script.IndexOf(')') - 1);

            if (type.IsNullOrEmpty())
                return String.Empty;

            var typeEnumVal = Enum.Parse(typeof (ReturnType), type);
            if (typeEnumVal is ReturnType)
            {
                // String maps to nvarchar and Boolean to bit, and any other member's name is
                // written as the SQL type itself. For example, "(String)a + b" becomes "CAST((a +
                // b) AS nvarchar)".
                switch ((ReturnType) typeEnumVal)
                {
                    case ReturnType.String:
                        return "CAST((" + scrTmp + ") AS nvarchar)";
                    case ReturnType.Boolean:
                        return "CAST((" + scrTmp + ") AS bit)";
                    default:
                        return "CAST((" + scrTmp + ") AS " + type + ")";
                }
            }

            return "CAST((" + scrTmp + ") AS " + type + ")";
        }

        /// <summary>
        /// Joins a table of type sepaType to the root entity on equal primary keys and returns
        /// "&lt;alias&gt;.&lt;last path element&gt;", so the property is read as that table's
        /// column. The root's alias counter is bumped first, which makes the key
        /// "&lt;number&gt;_&lt;property&gt;" unique per call; repeated paths therefore add separate
        /// joins instead of reusing one.
        /// </summary>
        private static String PrepareAccessPathSepa(string[] pathElmts, EntPathDescr entPathDescr, Type sepaType)
        {
            String sepaPropName = pathElmts.Last();
            entPathDescr.TableAliaceNumMax++;
            EntityMapMetaData meta = EntityMetaDataManager.EntityMetaData(sepaType);

            EntPathDescr sepaDesc = new EntPathDescr
            {
                EntType = meta.EntityType,
                TableAliaceNum = entPathDescr.TableAliaceNumMax,
                TableName = meta.TableName,
                PKName = meta.PKName
            };

            sepaDesc.JoinStatement = entPathDescr.Aliace + "." + entPathDescr.PKName + " = " + sepaDesc.Aliace + "." +
                                     sepaDesc.PKName;
            entPathDescr.LinkedEntitiesDescrs.Add(entPathDescr.TableAliaceNumMax.ToStringInvariant() + "_" + sepaPropName, sepaDesc);
            return sepaDesc.Aliace + "." + sepaPropName;
        }

        /// <summary>
        /// Resolves a user-defined field. The last path element names a UDF of the root entity
        /// type, and its definition gives the value column in the UDF store table. The store is
        /// left-joined on the root PK and UDFDEF_ID, so records without a value for that UDF still
        /// appear, with NULL. Dictionary-backed UDFs get a second left join to UDFDictionary and
        /// return its Value column instead.
        /// </summary>
        private static String PrepareAccessPathUdf(string[] pathElmts, EntPathDescr entPathDescr, Type udfStoreType)
        {
            String udfPropName = pathElmts.Last();
            EntityMapMetaData udfStoreMeta = EntityMetaDataManager.EntityMetaData(udfStoreType);
            UDFDef udfDef = IocContainer.Get<IUDFManagerEx>().GetEntityUdfDef(entPathDescr.EntType, udfPropName);
            String udfColName = UDFManager.GetValueColumnName(udfDef.UDFTp.DType, udfDef.UDFTp.ByDictionary);
            entPathDescr.TableAliaceNumMax++;

            EntPathDescr udfStoreDesc = new EntPathDescr
            {
                EntType = udfStoreMeta.EntityType,
                TableAliaceNum = entPathDescr.TableAliaceNumMax,
                TableName = udfStoreMeta.TableName,
                PKName = udfStoreMeta.PKName,
                JoinType = JoinType.Left
            };
            // The store row is matched through a column named like the root entity's PK, and
            // narrowed to this UDF definition's id.
            udfStoreDesc.JoinStatement = entPathDescr.Aliace + "." + entPathDescr.PKName + " = " + udfStoreDesc.Aliace +
                                         "." + entPathDescr.PKName + " AND " + udfStoreDesc.Aliace + ".UDFDEF_ID = " +
                                         udfDef.Id.ToStringInvariant();
            entPathDescr.LinkedEntitiesDescrs.Add(
                entPathDescr.TableAliaceNumMax.ToStringInvariant() + "_" + udfColName, udfStoreDesc);
            String retStr = udfStoreDesc.Aliace + "." + udfColName;
            if (!udfDef.UDFTp.ByDictionary)
                return retStr;

            // Each join bumps the shared counter, so a dictionary UDF uses two alias numbers: one
            // for the store and one for the dictionary.
            entPathDescr.TableAliaceNumMax++;
            EntityMapMetaData udfDictMeta = EntityMetaDataManager.EntityMetaData(typeof (UDFDictionary));

            EntPathDescr pathDictDesc = new EntPathDescr
            {
                EntType = udfDictMeta.EntityType,
                TableAliaceNum = entPathDescr.TableAliaceNumMax,
                TableName = udfDictMeta.TableName,
                PKName = udfDictMeta.PKName,
                JoinType = JoinType.Left
            };

            // The dictionary row is reached through the store column that carries the dictionary's
            // PK name.
            pathDictDesc.JoinStatement = pathDictDesc.Aliace + "." + pathDictDesc.PKName + " = " + udfStoreDesc.Aliace +
                                         "." + pathDictDesc.PKName;
            udfColName = "Value";
            entPathDescr.LinkedEntitiesDescrs.Add(
                entPathDescr.TableAliaceNumMax.ToStringInvariant() + "_" + udfColName, pathDictDesc);
            return pathDictDesc.Aliace + "." + udfColName;
        }

        /// <summary>
        /// Gives the join type for tables reached through a Ref relation. The base returns Inner,
        /// so a record whose reference is NULL drops out of the selection. Derived engines can
        /// override this per descriptor.
        /// </summary>
        protected virtual JoinType SetJoinType(EntPathDescr pathDescr)
        {
            return JoinType.Inner;
        }

        /// <summary>
        /// Joins the table of another class in the entity's hierarchy, which is needed when a
        /// property is declared there. The descriptor is keyed by entity type name under
        /// currPathDesc, so repeated paths through the same class reuse one join. A new join is
        /// inner, on equal primary keys. Returns the metadata and descriptor the caller continues
        /// from.
        /// </summary>
        private ValueTuple<EntityMapMetaData, EntPathDescr> AddInheritancePath(EntPathDescr entPathDescr, EntPathDescr currPathDesc,
            EntityMapMetaData newMetaData)
        {
            EntPathDescr newPathDescr;
            if (!currPathDesc.LinkedEntitiesDescrs.TryGetValue(newMetaData.EntityType.Name, out newPathDescr))
            {
                entPathDescr.TableAliaceNumMax++;
                newPathDescr = new EntPathDescr
                {
                    EntType = newMetaData.EntityType,
                    TableAliaceNum = entPathDescr.TableAliaceNumMax,
                    TableName = newMetaData.TableName,
                    PKName = newMetaData.PKName
                };
                newPathDescr.JoinStatement = currPathDesc.Aliace + "." + currPathDesc.PKName + " = " +
                                                    newPathDescr.Aliace + "." + newMetaData.PKName;
                newPathDescr.JoinType = JoinType.Inner;
                currPathDesc.LinkedEntitiesDescrs.Add(newMetaData.EntityType.Name, newPathDescr);
            }

            return (newMetaData, newPathDescr);
        }

        /// <summary>
        /// Walks a dotted access path from the root descriptor and returns the SQL column
        /// expression of its final property, adding join descriptors along the way. Element 0 is
        /// skipped and the walk starts from the root's metadata. Each later element is either a
        /// relation, which moves into the related table, or a plain property, which ends the walk.
        /// For "X.Account.Name", "Account" adds or reuses a join and "Name" returns "&lt;that
        /// join's alias&gt;.&lt;its column&gt;".
        /// </summary>
        private String PrepareAccessPathRegular(String accessPath, string[] pathElmts, EntPathDescr entPathDescr)
        {
            EntityMapMetaData currMetaData = EntityMetaDataManager.EntityMetaData(entPathDescr.EntType);
            EntPathDescr currPathDesc = entPathDescr;

            for (int i = 1; i < pathElmts.Length; i++)
            {
                String pathElmt = pathElmts[i];
                // relProp is null for a plain property; nextMetadata is the metadata that declares
                // the element.
                var (nextMetadata, relProp) = EntityMetaDataManager.GetMetaDataByRelationProp(currMetaData, pathElmt);
                if (nextMetadata != currMetaData)
                {
                    // so new MD is for inheritance path
                    (currMetaData, currPathDesc) = AddInheritancePath(entPathDescr, currPathDesc, nextMetadata);
                }
                if (relProp != null)
                {
                    //if one-to-one, one-to-many,many-to-one - we use foreign key columns
                    EntityMapMetaData relMetaData = relProp.MetaData;
                    EntPathDescr relPathDesc;
                    // Descriptors are keyed by element name under the current descriptor, so
                    // "X.Account.Name" and "X.Account.Code" share one join.
                    if (currPathDesc.LinkedEntitiesDescrs.ContainsKey(pathElmt))
                    {
                        relPathDesc = currPathDesc.LinkedEntitiesDescrs[pathElmt];
                    }
                    else
                    {
                        // Every new join takes the next number from the root's counter, whatever
                        // depth it sits at, so aliases stay distinct across the whole tree.
                        entPathDescr.TableAliaceNumMax++;
                        relPathDesc = new EntPathDescr
                        {
                            EntType = relMetaData.EntityType,
                            TableAliaceNum = entPathDescr.TableAliaceNumMax,
                            TableName = relMetaData.TableName,
                            PKName = relMetaData.PKName,
                        };

                        switch (relProp.Role)
                        {
                            case EntityRelRole.Ref:
                                //we need to join by relation foreign column first
                                relPathDesc.JoinStatement = currPathDesc.Aliace + "." + relProp.DBColName + " = " +
                                                            relPathDesc.Aliace + "." + relMetaData.PKName;
                                relPathDesc.JoinType = SetJoinType(relPathDesc);
                                break;
                            // A many-to-many relation needs two joins. The first is the
                            // M2NTableName link table, keyed by the element name plus "MN" and
                            // joined on the current PK. The second is the target, joined from the
                            // link column named like the target's PK. Both PK column names must
                            // exist unchanged in the link table.
                            case EntityRelRole.Many2Many:
                                entPathDescr.TableAliaceNumMax++;
                                EntPathDescr manyToManyDesc = new EntPathDescr
                                {
                                    TableName = relProp.M2NTableName,
                                    TableAliaceNum = entPathDescr.TableAliaceNumMax
                                };

                                manyToManyDesc.JoinStatement = currPathDesc.Aliace + "." + currMetaData.PKName +
                                                               " = " +
                                                               manyToManyDesc.Aliace + "." + currMetaData.PKName;
                                currPathDesc.LinkedEntitiesDescrs.Add(pathElmt + "MN", manyToManyDesc);
                                relPathDesc.JoinStatement = manyToManyDesc.Aliace + "." + relMetaData.PKName + " = " +
                                                            relPathDesc.Aliace + "." + relMetaData.PKName;
                                break;
                            default:
                                // Only Ref and Many2Many are handled here; any other role throws.
                                throw new BLException("Relation type handling not implemented");
                        }

                        currPathDesc.LinkedEntitiesDescrs.Add(pathElmt, relPathDesc);
                    }

                    // Later elements are resolved against the related entity.
                    currPathDesc = relPathDesc;
                    currMetaData = relMetaData;
                }
                else
                {
                    // else we are in rel target table. This is the last element of access path.
                    // we use foreign key columns of current table
                    NHibernate.Mapping.Property currProp = currMetaData.NhibMap.GetProperty(pathElmt);
                    // When the property is declared by a class other than the current one, that
                    // class's table is joined first so its column can be read.
                    if (currProp.PersistentClass.EntityName != currMetaData.EntityType.FullName)
                    {
                        // so new MD is for inheritance path
                        var newMetaData = EntityMetaDataManager.EntityMetaData(currProp.PersistentClass.EntityName);
                        (currMetaData, currPathDesc) =
                            AddInheritancePath(entPathDescr, currPathDesc, newMetaData);
                    }

                    // Only single-column properties become one expression; a property spanning
                    // several columns throws.
                    if (currProp.ColumnSpan == 1)
                    {
                        var columnName = currPathDesc.Aliace + "." + ((Column)currProp.ColumnIterator.First()).Name;
                        // With _emptyStringsEqual set, nullable string columns are read as
                        // ISNULL(col,'*'). Two NULLs then compare equal under '=', which plain SQL
                        // NULL comparison never does.
                        if (_emptyStringsEqual)
                        {
                            if (currProp.IsNullable && currProp.Type.ReturnedClass == typeof(string))
                            {
                                columnName = "ISNULL(" + columnName + ",'*')";
                            }
                        }
                        return columnName;
                    }
                    throw new BLException("Such property not supported: " + currProp.Name + " in " +
                                          accessPath);
                }
            }
            // Reached when the path has nothing after its first element or ends on a relation, as
            // in "X.Account", because only a plain property returns.
            throw new BLException("Wrong access path: " + accessPath);
        }

        /// <summary>
        /// Compiles a non-free filter's script by replacing each criterion reference with that
        /// prepared criterion's expression in parentheses. The result is stored in helper.Filters,
        /// which FilterData ANDs into its WHERE clause. An unknown criterion name throws.
        /// </summary>
        private void PrepareFilter(Filter fl, RecHelper helper)
        {
            if (fl.IsFree)
                return;
            var filterScript = PrepareCriteriaBasedScript(fl.Script, criName =>
            {
                var matched =
                    helper.Criterias.Keys.FirstOrDefault(x => x.Cri.Name == criName);
                if (matched != null)
                    return "(" + helper.Criterias[matched] + ")";
                else
                    throw new BLException("Unknown criteria:" + criName + " in filtering statement: " + fl.Script);
            });
            helper.Filters.Add(fl, filterScript);
        }

        /// <summary>
        /// Rewrites every _paramsRegex match in scr. Each match loses its first and last character
        /// and its surrounding spaces. A name starting with "@" is replaced by the rule parameter's
        /// actual value, and any other name by criteriaReplacementFunc. Text between matches is
        /// copied, each replacement is padded with spaces, and the tail after the last match is
        /// appended; with no matches, scr comes back unchanged.
        /// </summary>
        private String PrepareCriteriaBasedScript(String scr, Func<String, String> criteriaReplacementFunc)
        {
            StringBuilder retStrBuilder = PooledStringBuilder.Get();

            MatchCollection retMatches = _paramsRegex.Matches(scr);
            int prevLastIndex = 0;
            for (int i = 0; i < retMatches.Count; i++)
            {
                var replacementVal = retMatches[i].Value;
                replacementVal = replacementVal.Substring(1, replacementVal.Length - 2).Trim();
                var block = PooledStringBuilder.Get();
                bool multipleVals = false;
                if (replacementVal.StartsWith("@", StringComparison.InvariantCulture))
                {
                    replacementVal = replacementVal.Substring(1, replacementVal.Length - 1);
                    string ruleParamValue;
                    if (!_ruleActualParams.TryGetValue(replacementVal, out ruleParamValue))
                        throw new BLException("Unknown parameter or parameter without value :" +
                                              replacementVal + " in filtering statement: " + scr);
                    // A parameter value is a comma-separated list with empty entries dropped, so
                    // "1,,2" gives two values, each formatted as a SQL literal.
                    var ruleParamValues = ruleParamValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    multipleVals = ruleParamValues.Length > 1;
                    var sepaNeeded = false;
                    foreach (var value in ruleParamValues)
                    {
                        if (sepaNeeded)
                        {
                            block.Append(", "); //with space
                        }
                        block.Append(FormatRuleParamValue(value));
                        sepaNeeded = true;
                    }
                }
                else
                {
                    block.Append(criteriaReplacementFunc.Invoke(replacementVal));
                }

                var toAppend = scr.Substring(prevLastIndex, retMatches[i].Index - prevLastIndex);
                // When a parameter holds several values and the only text since the previous match
                // is "=", the "=" becomes IN. A criterion token, "=", then a parameter holding
                // "1,2" gives "<criterion> IN (1, 2)". Any other operator, or a left operand
                // written as plain text, keeps the text and inserts the bare list.
                if (multipleVals && toAppend.Trim() == "=")
                    retStrBuilder.Append(" IN ").Append(' ').Append('(').Append(block).Append(')')
                        .Append(' ');
                else
                    retStrBuilder.Append(toAppend).Append(' ').Append(block).Append(' ');

                PooledStringBuilder.Free(block);
                // The next slice of literal text starts right after this match.
                prevLastIndex = retMatches[i].Index + retMatches[i].Length;
            }
            retStrBuilder.Append(scr, prevLastIndex, scr.Length - prevLastIndex);
            return PooledLargeStringBuilder.GetStringAndRelease(retStrBuilder);
        }

        /// <summary>
        /// Turns one parameter value into a SQL literal. GUID text is quoted, and a number in
        /// invariant culture is kept as written, so "1.5" stays 1.5. Text that already forms a
        /// quoted literal, with optional N prefix and doubled inner quotes, is kept trimmed.
        /// Anything else is wrapped as N'...' with quotes doubled, so it's becomes N'it''s'.
        /// </summary>
        private static String FormatRuleParamValue(String value)
        {
            Guid guid;
            if (Guid.TryParse(value, out guid))
                return "'" + value + "'";
            decimal number;
            if (Decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                return value;
            var trimmed = value.Trim();
            if (Regex.IsMatch(trimmed, @"^N?'(?:[^']|'')*'$"))
                return trimmed;
            return "N'" + trimmed.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Builds and runs the selection of one side's candidate records and writes them to
        /// helperRec.FilteredTableName, returning the number of rows written. The columns are the
        /// root PK, each criterion under its name, each sorting under its name, and CURSTATE. The
        /// WHERE clause combines record state, the prepared filters and exclusions of records
        /// already linked, matched or filtered.
        /// </summary>
        private int FilterData(RecHelper helperRec, bool isFirstMatchWin, RuleType ruleType, bool isEnt1)
        {
            StringBuilder selectStrBuilder = PooledLargeStringBuilder.Get();
            selectStrBuilder.Append("SELECT ");
            // The PK is the aggregation seed, so it is always the first column. Criteria, sortings
            // and filters pass through RemoveAggregateFunc because this query has no GROUP BY.
            var criteria = helperRec.Criterias.Aggregate((helperRec.PathDescr.Aliace + "." + helperRec.PathDescr.PKName),
                (current, criDescr) => current + ", " + helperRec.RemoveAggregateFunc(criDescr.Value) + " AS " + criDescr.Key.Cri.Name);
            selectStrBuilder.Append(criteria);

            // The empty seed makes each sorting start with ", ", and the string is appended only
            // when there is at least one sorting.
            var sortingsStr = helperRec.Sortings.Aggregate("", (current, sorting) => 
                current + ", " + helperRec.RemoveAggregateFunc(sorting.Value) + " AS " + sorting.Key.Name);
            
            if (!string.IsNullOrEmpty(sortingsStr)) selectStrBuilder.Append(sortingsStr);

            StringBuilder fromStrBuilder = PooledStringBuilder.Get();
            // CombineFrom writes the FROM clause from the descriptor tree built while resolving
            // access paths.
            CombineFrom(helperRec.PathDescr, fromStrBuilder);

            StringBuilder whereStrBuilder = PooledStringBuilder.Get().AppendFormat(
                Cult.Inv(), "{3}.RECSTATE IN ({0}, {1}, {2}) AND {3}.{4} > 0",
                ReconciledEntityState.NotReconciled.ToStringEnumVal(),
                ReconciledEntityState.PreReconciled.ToStringEnumVal(),
                ReconciledEntityState.PreCanceled.ToStringEnumVal(),
                helperRec.PathDescr.Aliace,
                helperRec.PathDescr.PKName); // >0 для удаленных записей

            foreach (var filter in helperRec.Filters)
            {
                AddSeparator(ref whereStrBuilder, " AND");
                whereStrBuilder.Append(helperRec.RemoveAggregateFunc(filter.Value));
            }
            var linkEntMD = EntityMetaDataManager.EntityMetaData(helperRec.LinkStorageType);
            AddSeparator(ref whereStrBuilder, " AND");
            // This reads as (!_handleEntryByOneRule && !_analyzePrereconciled) || Generation. In
            // that case any link row excludes the record and CURSTATE is always 1.
            if (!_handleEntryByOneRule && !_analyzePrereconciled || ruleType == RuleType.Generation)
            {
                selectStrBuilder.Append(", 1 AS CURSTATE");
                whereStrBuilder.AppendFormat(
                    Cult.Inv(),
                    " NOT EXISTS (SELECT 1 FROM {0} WHERE {1}.{2} = {0}.{2})",
                    linkEntMD.TableName,
                    helperRec.PathDescr.Aliace,
                    helperRec.PathDescr.PKName);
            }
            else
            {
                // Only links to reconciliation or cancellation results exclude a record, so records linked to
                // other result types are selected again. CURSTATE is 0 when the record has any
                // link row and 1 otherwise, except that _analyzePrereconciled forces 1.
                if (_analyzePrereconciled)
                {
                    selectStrBuilder.Append(", 1 AS CURSTATE");
                }
                else
                {
                    selectStrBuilder.AppendFormat(Cult.Inv(), @", (CASE (SELECT TOP 1 'X' FROM {0} WHERE {1}.{2} = {0}.{2}) WHEN 'X' THEN 0 ELSE 1 END) AS CURSTATE",
                    linkEntMD.TableName,
                    helperRec.PathDescr.Aliace,
                    helperRec.PathDescr.PKName);
                }
                whereStrBuilder.AppendFormat(
                    Cult.Inv(),
                    " NOT EXISTS (SELECT 1 FROM {0} JOIN {3} ON {3}.{4} = {0}.{4} WHERE {1}.{2} = {0}.{2} AND {3}.RESTP IN ({5}, {6}))",
                    linkEntMD.TableName,
                    helperRec.PathDescr.Aliace,
                    helperRec.PathDescr.PKName,
                    _resultEntMD.TableName,
                    _resultEntMD.PKName,
                    ((byte)RcnType.Reconciliation).ToStringInvariant(),
                    ((byte)RcnType.Cancellation).ToStringInvariant());
            }

            // Chooses the suffix of the per-side results table from the link type this helper
            // stores.
            var aliace = helperRec.LinkStorageType == typeof(TEnt1Link) ? "e1" : "e2";

            if (isFirstMatchWin || _firstMatchReconciled) //we have no need to pass again those records that matched the result of past iteration
            {
                // This exclusion is added only when the current results table is a temp table. It
                // then looks up "<results table>_e1" or "_e2" through column "e1_ID" or "e2_ID".
                if (TempTablesManager.IsTempTable(_cmprHelper.CurrentResultsTableName))
                {
                    AddSeparator(ref whereStrBuilder, " AND");
                    whereStrBuilder.AppendFormat(
                        Cult.Inv(),
                        "NOT EXISTS ( SELECT 1 FROM {2}_{3} WHERE {3}_ID = {0}.{1})",
                        helperRec.PathDescr.Aliace,
                        helperRec.PathDescr.PKName,
                        _cmprHelper.CurrentResultsTableName,
                        aliace);
                }
            }

            //apply confirm mechanism only if the initial methodology is in effect, i.i. rule is executed in Generation mode
            if (ruleType == RuleType.Generation && helperRec.FilteredTableName.StartsWith("#", StringComparison.InvariantCulture))
            {
                AddSeparator(ref whereStrBuilder, " AND");
                whereStrBuilder.AppendFormat(
                    Cult.Inv(),
                    "NOT EXISTS (SELECT 1 FROM {0} WHERE {1}.{2} = {0}.{2})",
                    helperRec.FilteredTableName,
                    helperRec.PathDescr.Aliace,
                    helperRec.PathDescr.PKName);
            }

            // Records flagged ISFIRSTMATCH = 1 in this side's results table are excluded only when
            // both the first-match ids table and the results table are temp tables. Here the side
            // is chosen by isEnt1, not by the link type.
            if (TempTablesManager.IsTempTable(FirstMatchHlpr.IdsTableName) && TempTablesManager.IsTempTable(_cmprHelper.CurrentResultsTableName))
            {
                whereStrBuilder.AppendFormat(Cult.Inv(),
                    " AND {0}.{1} NOT IN (SELECT {2}_ID FROM {3} WHERE ISFIRSTMATCH = 1)",
                    helperRec.PathDescr.Aliace,
                    helperRec.PathDescr.PKName,
                    isEnt1 ? "E1" : "E2",
                    isEnt1 ? _cmprHelper.CurrentResultsTableName + "_e1" : _cmprHelper.CurrentResultsTableName + "_e2");
            }

            // The global-setting filter text is appended without a separator of its own, while the
            // policy filter gets " AND" first.
            whereStrBuilder.AppendFormat(Cult.Inv(), AppendFiltersBasedOnGlobalSettings(isEnt1, helperRec.PathDescr.Aliace));

            AddSeparator(ref whereStrBuilder, " AND");
            whereStrBuilder.Append(AppendXeyePolicyFilters(helperRec.PathDescr.Aliace));

            // The SELECT, FROM and WHERE parts are joined on new lines, and the builders go back
            // to their pools once the text is taken.
            selectStrBuilder.Append(Environment.NewLine).Append(" FROM ").Append(fromStrBuilder)
                .Append(Environment.NewLine).Append(" WHERE ").Append(whereStrBuilder);

            PooledLargeStringBuilder.Free(fromStrBuilder);
            PooledLargeStringBuilder.Free(whereStrBuilder);
            var sqlText = PooledLargeStringBuilder.GetStringAndRelease(selectStrBuilder);

            // FilteredTableName is replaced with the table name the call returns, so later steps
            // read from where the rows actually went.
            var tmpRes = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(sqlText, helperRec.FilteredTableName, true);
            helperRec.FilteredTableName = tmpRes.TableName;

            return tmpRes.RecordsAffected;
        }
    }
}
