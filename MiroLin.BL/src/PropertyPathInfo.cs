/*
 * Describes a property path that starts at a root entity type, such as Order to Customer.Name, and
 * reads or writes values along it. An instance is built in one of two ways. From a lambda, the
 * root type, path, name and types are filled lazily by the property getters. From a string of the
 * form "root#path.from.root[=calc1,calc2][#additionalValue]", ParsePropertyPath resolves the root
 * type and walks the segments through InitPropertyEntityRelatedFields and SetPropertyType.
 * Calculated properties also carry input lambdas and a delegate that GetCalculatedPropertyValue
 * feeds. Equality, hashing and the string conversions all use PropertyPathWithRoot, compared
 * case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using FastEnumUtility;
using NHibernate;
using NHibernate.Metadata;
using NHibernate.Type;
using MiroLin.BL.Filtering;
using MiroLin.BL.NhibTune;
using MiroLin.BL.UDF;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.BL
{
    /// <summary>
    /// Most state sits in private fields that are filled once and cached. Setting AdditionalValue
    /// resets only the ToStringExact and PropInfo caches.
    /// </summary>
    public class PropertyPathInfo : ICloneable
    {
        public const string MASTER_NAME = "Master";
        /// <summary>
        /// Separates the property segments of a path from root, e.g. "Customer.Address.City".
        /// </summary>
        public static readonly char[] PROP_SEPARATOR_SPLIT = new[] {'.'};
        /// <summary>
        /// Separates the parts of the flattened, underscore-joined form that ParsePropertyPath
        /// tries when the '#' form does not fit.
        /// </summary>
        public static readonly char[] PROP_SEPARATOR1_SPLIT = new[] {'_'};
        /// <summary>
        /// Matches a name made only of letters and digits, so a single segment with no '.' or '#'.
        /// TryCreatePropertyPathInfo uses it to reject unknown single names before parsing.
        /// </summary>
        private static readonly Regex _rx = new Regex(@"^[\p{L}\p{N}]+$", RegexOptions.Compiled);
        private string _toStringExact;
        /// <summary>
        /// Set only by the lambda constructors. When present, the getters below derive missing
        /// fields from it on first access.
        /// </summary>
        private LambdaExpression _propertyPathExpression;
        private PropertyInfo _propInfo;
        private Type _rootEntityType;
        private Type _propertyEntityType;
        private Type _propertyRealEntityType;
        /// <summary>
        /// Types visited while walking the path: the root first, then one per walked segment. After
        /// a full walk the last one equals _propertyEntityType.
        /// </summary>
        private List<Type> _relatedTypes;
        /// <summary>
        /// Prefix of the path up to and including the last segment whose type implements IEntity.
        /// Empty when no such segment exists.
        /// </summary>
        private string _propertyRealEntityPathFromRoot;
        /// <summary>
        /// Entity type referenced by an object-typed UDF property, found during the walk. Stays
        /// null when the path has no such step.
        /// </summary>
        private Type _udfRefEntityType;
        private Type _propertyType;
        private string _propertyName;
        private PropPathIdInfo _idInfo;
        private string _propertyPathFromRoot;
        private string _propertyPathWithRoot;
        private string _propertyPathAsFieldName;
        /// <summary>
        /// Last '#' segment of the string form. It is also passed to joined-subclass and UDF
        /// lookups and holds the TypeCode name of a calculated result type.
        /// </summary>
        private string _additionalValue;
        /// <summary>
        /// Input lambdas of a calculated property, each rooted at the root entity type. Their order
        /// matches the value array given to CalculationExpression.
        /// </summary>
        private IList<LambdaExpression> _propertyExpressionsForCalculation;
        private List<PropertyPathInfo> _propertiesForCalculation;
        private IList<string> _propertiesForCalculationSimplePaths;

        /// <summary>
        /// Used by the TryCreatePropertyPathInfo factories, which call Init or ParsePropertyPath on
        /// a blank instance so that a failure can return null instead of leaving a half-built
        /// object.
        /// </summary>
        private PropertyPathInfo()
        { }

        public PropertyPathInfo(PropertyPathInfo pInfo)
        {
            Clone(pInfo);
        }

        /// <summary>
        /// ReturnAlias is the member name of the alias lambda, e.g. p =&gt; p.Total gives "Total".
        /// </summary>
        public PropertyPathInfo(LambdaExpression expression, LambdaExpression returnaliasExpression)
        {
            _propertyPathExpression = expression;
            ReturnAlias = returnaliasExpression.ToMemberExpression().Member.Name;
        }

        /// <summary>
        /// Only the lambda is stored here. RootEntityType, PropertyPathFromRoot, PropertyName and
        /// PropertyType are computed from it on first access.
        /// </summary>
        public PropertyPathInfo(LambdaExpression expression)
        {
            _propertyPathExpression = expression;
        }

        public PropertyPathInfo(LambdaExpression expression, string additionalValue)
        {
            _propertyPathExpression = expression;
            AdditionalValue = additionalValue;
        }

        /// <summary>
        /// Builds a calculated property directly. The path from root is just propertyName, the real
        /// entity path is empty, and both entity types are the root type, so no property walk is
        /// needed.
        /// </summary>
        public PropertyPathInfo(
            Type type,
            LambdaExpression[] propertyExpressionsForCalculation,
            Func<object[], object, object> calculationExpression,
            string propertyName,
            Func<string, string>[] filterCalcExpressions = null,
            string filterRowReplacementHash = null,
            string delimiter = null,
            int[] filterableSubfields = null,
            Type calcFieldType = null)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                // ArgumentNullException is thrown for empty and whitespace-only names too, not
                // only for null.
                throw new ArgumentNullException(nameof(propertyName));
            }

            CalculationExpression = calculationExpression ?? throw new ArgumentNullException(nameof(calculationExpression));
            _rootEntityType = type ?? throw new ArgumentNullException(nameof(type));
            _propertyExpressionsForCalculation = propertyExpressionsForCalculation;
            FilterCalcExpressions = filterCalcExpressions;
            FilterRowReplacementHash = filterRowReplacementHash;
            Delimiter = delimiter;
            FilterableSubfields = filterableSubfields;

            _propertyEntityType = type;
            _propertyRealEntityType = type;
            // The result type defaults to string when no calcFieldType is given.
            _propertyType = calcFieldType ?? typeof(string);
            _propertyName = propertyName;
            _propertyPathFromRoot = propertyName;
            _propertyRealEntityPathFromRoot = string.Empty;

            // For a string or absent result type AdditionalValue stays unset, which
            // ParsePropertyPath reads back as a string result.
            if (calcFieldType == null || calcFieldType == typeof(string))
            {
                return;
            }

            // A non-string built-in result type is kept as its TypeCode text in AdditionalValue.
            // ParsePropertyPath restores it with FastEnum.TryParse and a "System." prefix.
            var typeCode = Type.GetTypeCode(calcFieldType);
            // Object, Empty and DBNull have no fixed System type to restore from the TypeCode, so
            // they are rejected.
            if (typeCode == TypeCode.Object || typeCode == TypeCode.Empty || typeCode == TypeCode.DBNull)
            {
                throw new InvalidOperationException("Only built in types are supported");
            }

            AdditionalValue = typeCode.ToStringEnum();
        }

        /// <summary>
        /// Points at the "Id" property of the given type.
        /// </summary>
        public PropertyPathInfo(Type type)
        {
            Init(MakePropertyPath(type, "Id"));
        }

        /// <summary>
        /// Parses the '#' string form. ArgumentException is thrown when the root type or a middle
        /// segment cannot be resolved.
        /// </summary>
        public PropertyPathInfo(string propertyPath)
        {
            Init(propertyPath);
        }

        /// <summary>
        /// Joins the parts into "root#path" or "root#path#addValue" before parsing.
        /// </summary>
        public PropertyPathInfo(string rootEntity, string propertyPath, string addValue = null)
            : this(rootEntity + '#' + propertyPath + (addValue != null ? '#' + addValue : ""))
        { }

        public PropertyPathInfo(Type type, string path)
        {
            Init(MakePropertyPath(type, path));
        }

        public PropertyPathInfo(Type type, string path, string additionalValue)
        {
            Init(MakePropertyPath(type, path, additionalValue));
        }

        public PropertyPathInfo(MemberInfo member)
        {
            if (member == null)
                throw new ArgumentNullException(nameof(member));

            // ReflectedType is used as the root, so a member obtained through a derived type is
            // rooted at that derived type.
            Init(MakePropertyPath(member.ReflectedType, member.Name));
        }

        /// <summary>
        /// Returns null instead of throwing when the type is null, when a plain single name is not
        /// a property of the unproxied type, when parsing fails, or when parsing throws.
        /// </summary>
        public static PropertyPathInfo TryCreatePropertyPathInfo(Type type, string path)
        {
            if (type == null)
            {
                return null;
            }

            // Proxy types are replaced by the mapped entity type, so property lookups see the
            // entity's properties.
            type = type.NHibUnProxyType();
            try
            {
                // Only single-segment names are checked here. Dotted paths fail the regex and go
                // straight to the full parse.
                if (_rx.IsMatch(path) && type.GetProperty(path) == null)
                {
                    return null;
                }

                var retVal = new PropertyPathInfo();
                // Init runs with retFalseIfNotFound left false, so most failures throw and are
                // turned into null by the catch below.
                return retVal.Init(MakePropertyPath(type, path))
                    ? retVal
                    : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Passes retFalseIfNotFound = true, so an unknown root type or property returns false and
        /// yields null. Exceptions thrown during the parse are not caught here.
        /// </summary>
        public static PropertyPathInfo TryCreatePropertyPathInfo(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var retVal = new PropertyPathInfo();
            return retVal.ParsePropertyPath(path, true)
                ? retVal
                : null;
        }

        /// <summary>
        /// The constructors ignore this result and depend on the exceptions thrown when
        /// retFalseIfNotFound is false. Only the Try factory checks it.
        /// </summary>
        private bool Init(string propertyPath)
        {
            if (!ParsePropertyPath(propertyPath))
            {
                return false;
            }

            return true;
        }

        public object Clone()
        {
            return new PropertyPathInfo(this);
        }

        /// <summary>
        /// Copies every cached field. Lists and arrays are copied into new collections, the
        /// calculation inputs get deep copies through the copy constructor, and the delegate is
        /// copied with Delegate.Clone. _relatedTypes, _idInfo, _canBeNull and the simple-path cache
        /// are not copied and are rebuilt lazily. An exception stops copying, leaving the fields
        /// copied so far.
        /// </summary>
        private void Clone(PropertyPathInfo pInfo)
        {
            try
            {
                // A null source leaves every field at its default.
                if (pInfo is null)
                {
                    return;
                }

                _propertyPathExpression = pInfo._propertyPathExpression;
                _rootEntityType = pInfo._rootEntityType;
                _propertyEntityType = pInfo._propertyEntityType;
                _propertyRealEntityType = pInfo._propertyRealEntityType;
                _propertyRealEntityPathFromRoot = pInfo._propertyRealEntityPathFromRoot;
                _udfRefEntityType = pInfo._udfRefEntityType;
                _propertyType = pInfo._propertyType;
                _propertyName = pInfo._propertyName;
                _propertyPathFromRoot = pInfo._propertyPathFromRoot;
                _propertyPathWithRoot = pInfo._propertyPathWithRoot;
                _propertyPathAsFieldName = pInfo._propertyPathAsFieldName;
                _propertyExpressionsForCalculation = pInfo._propertyExpressionsForCalculation?.ToList();
                _propertiesForCalculation = pInfo._propertiesForCalculation?.Select(pinfo => new PropertyPathInfo(pinfo)).ToList();
                AdditionalValue = pInfo.AdditionalValue;
                Delimiter = pInfo.Delimiter;
                FilterRowReplacementHash = pInfo.FilterRowReplacementHash;
                CalculationExpression = (Func<object[], object, object>) pInfo.CalculationExpression?.Clone();
                FilterCalcExpressions = pInfo.FilterCalcExpressions?.ToArray();
                FilterableSubfields = pInfo.FilterableSubfields?.ToArray();
                StructureFieldPath = pInfo.StructureFieldPath;
                StructureId = pInfo.StructureId;
                ReturnAlias = pInfo.ReturnAlias;

                _propInfo = pInfo._propInfo;
                _toStringExact = pInfo._toStringExact;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public static PropertyPathInfo New<T>(Expression<Func<T, object>> exp)
        {
            return new PropertyPathInfo(exp);
        }

        public static PropertyPathInfo New<TEntry, TProp>(Expression<Func<TEntry, TProp>> expression)
        {
            return new PropertyPathInfo(expression);
        }

        public static PropertyPathInfo New<TEntity, TProjEntity>(
            Expression<Func<TEntity, object>> propExp, Expression<Func<TProjEntity, object>> aliasExp)
        {
            return new PropertyPathInfo(propExp, aliasExp);
        }

        /// <summary>
        /// Same as the calculated constructor without calcFieldType, so AdditionalValue stays null
        /// and the result type is string. The initializer sets string again explicitly.
        /// </summary>
        public static PropertyPathInfo CreateCalcPropertyPathInfo(Type type,
            LambdaExpression[] propertyExpressionsForCalculation,
            Func<object[], object, object> calculationExpression,
            string propertyName,
            string filterRowReplacementHash = null,
            Func<string, string>[] filterCalcExpressions = null,
            string delimiter = null,
            int[] filterableSubfields = null)
        {
            return new PropertyPathInfo(
                    type,
                    propertyExpressionsForCalculation,
                    calculationExpression,
                    propertyName,
                    filterCalcExpressions,
                    filterRowReplacementHash,
                    delimiter,
                    filterableSubfields)
            {
                _propertyType = typeof(string)
            };
        }

        /// <summary>
        /// Replaces the first '#' segment of pathInfo with the root text produced by parsing and
        /// printing it again, when they differ ignoring case. Input without '#' after position 0,
        /// and input whose parse throws, is returned unchanged.
        /// </summary>
        public static string TryCheckTypePath(string pathInfo)
        {
            try
            {
                if (!string.IsNullOrEmpty(pathInfo) && pathInfo.IndexOf('#') > 0)
                {
                    var pathInfoSplitted = pathInfo.Split(PROP_SEPARATOR_SPLIT_TYPENM_CALCS);
                    // ToString goes through MakePropertyPath with useClassId true, so the first
                    // segment is the root as GetFullPropertyPath writes it.
                    var rootEntityName = new PropertyPathInfo(pathInfo).ToString().Split(PROP_SEPARATOR_SPLIT_TYPENM_CALCS)[0];
                    if (!string.Equals(pathInfoSplitted[0], rootEntityName, StringComparison.OrdinalIgnoreCase))
                    {
                        pathInfoSplitted[0] = rootEntityName;
                        pathInfo = string.Join("#", pathInfoSplitted);
                    }
                }
            }
            catch
            {
                // ignored
            }

            return pathInfo;
        }

        /// <summary>
        /// Builds the string form: the root text from GetFullPropertyPath, '#', the path, then
        /// "=calc1,calc2" when there are calculation lambdas, then "#additionalValue" when one is
        /// set. Example: path "Account.Total", inputs Account.Amount and Account.Rate, additional
        /// "Decimal" gives "root#Account.Total=Amount,Rate#Decimal".
        /// </summary>
        private static string MakePropertyPath(
            Type type,
            string path,
            string additionalValue = null,
            IList<LambdaExpression> propertyExpressionsForCalculation = null,
            bool useClassId = true)
        {
            // The pooled builder is returned to the pool by GetStringAndRelease, so it must not be
            // used after the return.
            var strBuilder = PooledStringBuilder.Get();
            strBuilder
                .Append(type.GetFullPropertyPath(useClassId)).Append('#')
                .Append(path);

            // An empty input list adds no '=' part, so the string then reads as a plain path.
            if (propertyExpressionsForCalculation != null && propertyExpressionsForCalculation.Count > 0)
            {
                strBuilder.Append('=')
                    .Append(string.Join(",", GetPropsForCalc(path, propertyExpressionsForCalculation)));
            }

            if (!string.IsNullOrEmpty(additionalValue))
            {
                strBuilder.Append('#').Append(additionalValue);
            }

            return PooledStringBuilder.GetStringAndRelease(strBuilder);
        }

        /// <summary>
        /// Turns each calculation lambda into a path string and removes the calculated property's
        /// parent prefix, so names are stored relative to that parent. Example: calcPropPath
        /// "Account.Total" gives the prefix "Account.", and "Account.Amount" becomes "Amount".
        /// ParsePropertyPath adds the prefix back.
        /// </summary>
        private static IReadOnlyCollection<string> GetPropsForCalc(string calcPropPath, IList<LambdaExpression> propertyExpressionsForCalculation)
        {
            if (propertyExpressionsForCalculation == null
                || propertyExpressionsForCalculation.Count == 0)
            {
                return Array.Empty<string>();
            }

            string[] propPathArr = calcPropPath.Split(PROP_SEPARATOR_SPLIT);
            // A single-segment calculated path has no prefix, so input paths are kept whole.
            string propPrefix = propPathArr.Length > 1 ?
                string.Join(".", propPathArr.Take(propPathArr.Length - 1)) + "." :
                null;

            List<string> props = new List<string>(propertyExpressionsForCalculation.Count);
            foreach (var e in propertyExpressionsForCalculation)
            {
                string prop = e.GetPropertyExpressionStringWithSkiped(1);
                if (!string.IsNullOrEmpty(propPrefix))
                {
                    // Replace removes every occurrence of the prefix, not only a leading one.
                    prop = prop.Replace(propPrefix, string.Empty);
                }

                props.Add(prop);
            }

            return props;
        }

        /// <summary>
        /// Walks every segment but the last with InitPropertyEntityRelatedFields, then looks up the
        /// last one on the reached type to get _propertyName and _propertyType. A missing last
        /// property returns false even when retFalseIfNotFound is false. A missing middle segment
        /// throws unless that flag is set.
        /// </summary>
        private bool SetPropertyType(string propertyPath, bool retFalseIfNotFound)
        {
            _propertyPathFromRoot = propertyPath;
            var pathParts = propertyPath.Split(PROP_SEPARATOR_SPLIT);
            if (!InitPropertyEntityRelatedFields(_rootEntityType, pathParts, retFalseIfNotFound))
            {
                return false;
            }

            _propertyName = pathParts[pathParts.Length - 1];
            var propInfo = _propertyEntityType.GetProperty(_propertyName);
            // When the property is declared only on a joined subclass of the reached type, the
            // property entity type becomes that concrete subclass. AdditionalValue is passed to
            // help choose it.
            if (propInfo == null && MappingConvention.TryGetJoinedSubclassTypeForProperty(_propertyEntityType, _propertyName, out Type concreteEntity, AdditionalValue))
            {
                _propertyEntityType = concreteEntity;
                propInfo = _propertyEntityType.GetProperty(_propertyName);
            }
            if (propInfo == null)
            {
                return false;
            }

            _propertyType = propInfo.PropertyType;
            return true;
        }

        private bool ParsePropertyPath(string propertyPath, bool retFalseIfNotFound = false)
        {
            // NOTE: propertyPath param should be in a form like this: "rootEntityTypeName#property.path.from.root" or "rootEntityTypeName#property.path=calcProps#additionalValue"
            var arr = propertyPath.Split(PROP_SEPARATOR_SPLIT_TYPENM_CALCS);
            // Structure-column paths have at least five '#' segments and contain "STRUCTURE_ID=".
            // They skip both the segment-count check and the calculation branch.
            bool checkforstructcol = arr.Length >= 5 && propertyPath.Contains("STRUCTURE_ID=");

            // Anything other than "root#path" or "root#path#extra" falls back to the
            // underscore-joined form, unless it is a structure-column path.
            if (arr.Length < 2 || arr.Length > 3)
            {
                // NOTE: try get arr that like this arr = new[] {rootTypeName, singlePropertyName};
                if (!checkforstructcol)
                {
                    bool isPathParted = false;
                    // Fallback for a flattened form such as "Ns_Sub_Order_Customer_Name". Ever
                    // longer dotted prefixes ("Ns.Sub", then "Ns.Sub.Order", ...) are tried as
                    // type names, and the remaining parts become the property path.
                    arr = propertyPath.Split(PROP_SEPARATOR1_SPLIT);
                    // At least three parts are needed: two for the shortest dotted type name and
                    // one for a property.
                    if (arr.Length > 2)
                    {
                        // arr = new[] {prop1, prop2, prop3, ...}
                        var sbType = PooledStringBuilder.Get().Append(arr[0]);
                        // The loop stops one part before the end, so at least one part is always
                        // left as the property name.
                        for (int i = 1; i < arr.Length - 1; i++)
                        {
                            sbType.Append('.').Append(arr[i]);
                            Type type = TypeReflection.GetTypeByName(sbType.ToString());
                            if (type != null)
                            {
                                var props = arr.Skip(i + 1).ToArray();
                                // For an extender type, every remaining part is first checked as a
                                // property. If the chain breaks, the last part is taken as
                                // AdditionalValue and removed from the property parts.
                                if (MappingConvention.IsExtender(type))
                                {
                                    if (!InitPropertyEntityRelatedFields(type, props, false, true))
                                    {
                                        AdditionalValue = arr[arr.Length - 1];
                                        arr = arr.Take(arr.Length - 1).ToArray();
                                        props = arr.Skip(i + 1).ToArray();
                                    }
                                }

                                try
                                {
                                    // A failed or throwing walk moves on to the next, longer
                                    // type-name prefix rather than giving up.
                                    if (!InitPropertyEntityRelatedFields(type, props, retFalseIfNotFound))
                                    {
                                        continue;
                                    }
                                }
                                catch
                                {
                                    continue;
                                }

                                // The last part must also be a property of the reached entity
                                // type. Otherwise the next prefix is tried.
                                if (_propertyEntityType.GetProperty(arr[arr.Length - 1]) == null)
                                {
                                    continue;
                                }
                                isPathParted = true;
                                var newProps = string.Join(".", props);
                                // Rewrites the parts into the normal two-part form with an
                                // assembly-qualified root, so the code below handles it like
                                // "root#path".
                                arr = new[] { type.AssemblyQualifiedName, newProps };
                                break;
                            }
                        }

                        PooledStringBuilder.Free(sbType);
                    }

                    // No type-name prefix worked, so the path cannot be resolved.
                    if (!isPathParted)
                    {
                        if (retFalseIfNotFound)
                        {
                            return false;
                        }

                        throw new ArgumentException("Invalid property path." + propertyPath, nameof(propertyPath));
                    }
                }
            }

            // Root lookup order: the class-id registry, then Type.GetType on the text, then the
            // entity metadata manager by name.
            _rootEntityType = ClassesByIdRegistry.GetTypeById(arr[0]) ?? Type.GetType(arr[0]);
            if (_rootEntityType == null && EntityMetaDataManager.Inst.TryGetValue(arr[0], out var mdTemp))
            {
                _rootEntityType = mdTemp.EntityType;
            }

            if (_rootEntityType == null)
            {
                if (retFalseIfNotFound)
                {
                    return false;
                }

                throw new ArgumentException($"Cannot resolve root entity type from '{arr[0]}'", nameof(propertyPath));
            }

            // StructureId is parsed from the text after "STRUCTURE_ID=" and stays null if that
            // text is not a number. AdditionalValue becomes everything after "root#path#", so it
            // keeps the structure markers for the field-name and import-reject helpers.
            if (checkforstructcol)
            {
                if (long.TryParse(GetStructureIdFromPropertyPath(propertyPath), out var structId))
                {
                    StructureId = structId;
                }
                StructureFieldPath = GetStructureFieldPathFromPropertyPath(propertyPath);
                AdditionalValue = propertyPath
                    .Replace(arr[0] + '#' + arr[1] + '#', string.Empty);
                return SetPropertyType(arr[1], retFalseIfNotFound);
            }

            // AdditionalValue is set before any walk because joined-subclass and UDF lookups
            // during the walk, and the calculated result type, read it.
            if (arr.Length == 3)
            {
                AdditionalValue = arr[2];
            }

            // The "path=calc1,calc2" form marks a calculated property.
            if (arr[1]?.Contains('=') ?? false)
            {
                var calcData = arr[1].Split('=');
                // With more than one '=', parsing stops here and reports success with only the
                // root type and AdditionalValue set.
                if (calcData.Length != 2)
                {
                    return true;
                }

                _propertyPathFromRoot = calcData[0];
                var paths = _propertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT);
                // Adds the calculated property's parent prefix back to each input name, undoing
                // GetPropsForCalc. Example: "Account.Total=Amount,Rate" gives "Account.Amount" and
                // "Account.Rate".
                string propPrefix = string.Join(".", paths.Take(paths.Length - 1));
                string[] propPathsForCalc = calcData[1].Split(',').Select(x => string.IsNullOrEmpty(propPrefix) ? x : propPrefix + '.' + x).ToArray();
                var propExpressions = new List<LambdaExpression>();
                foreach (var propPathsForCalcItem in propPathsForCalc)
                {
                    // Builds entity => entity.Seg1.Seg2 for each input. A segment that is not a
                    // property of the current type is skipped, so an unknown name gives a shorter
                    // chain, down to entity itself.
                    var entityParam = Expression.Parameter(_rootEntityType, "entity");
                    string[] pathParts = propPathsForCalcItem.Split(PROP_SEPARATOR_SPLIT);
                    Expression valExpr = entityParam;
                    foreach (string pp in pathParts)
                    {
                        if (valExpr.Type.GetProperty(pp) != null)
                        {
                            valExpr = Expression.PropertyOrField(valExpr, pp);
                        }
                    }

                    propExpressions.Add(Expression.Lambda(valExpr, entityParam));
                }

                _propertyExpressionsForCalculation = propExpressions;

                var pathSubParts = _propertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT);
                // Only the parent segments are walked. The calculated property's own name need not
                // exist on any type.
                if (!InitPropertyEntityRelatedFields(_rootEntityType, pathSubParts, retFalseIfNotFound))
                {
                    return false;
                }

                _propertyName = pathSubParts[pathSubParts.Length - 1];

                // An empty AdditionalValue means a string result. A TypeCode name such as
                // "Decimal" gives System.Decimal. Any other value leaves _propertyType as it was.
                if (string.IsNullOrEmpty(AdditionalValue))
                {
                    _propertyType = typeof(string);
                }
                else
                {
                    if (FastEnum.TryParse(AdditionalValue, out TypeCode typeCode))
                    {
                        _propertyType = Type.GetType("System." + typeCode.ToStringEnum());
                    }
                }
            }
            else
            {
                return SetPropertyType(arr[1], retFalseIfNotFound);
            }

            return true;
        }

        /// <summary>
        /// Walks the segments from rootType, stepping into the item type for collections and into
        /// the UDF-referenced entity for object-typed UDF properties. It records the last IEntity
        /// step as the real entity. Normally the last segment is not walked because it is the
        /// property itself. With checkIsPropertyExist every segment is walked to prove the chain
        /// exists. Example: root Order and "Customer.Address.City", where Customer is an IEntity
        /// and Address is not, gives property entity Address, real entity Customer and real path
        /// "Customer".
        /// </summary>
        private bool InitPropertyEntityRelatedFields(Type rootType, string[] subPartsPathFromRoot, bool retFalseIfNotFound = false, bool checkIsPropertyExist = false)
        {
            var curType = rootType;
            // Reset first, so a walk that fails before reaching any entity leaves the root as the
            // real entity with an empty path.
            _propertyRealEntityPathFromRoot = string.Empty;
            _propertyRealEntityType = rootType;

            var typesMaxIndex = checkIsPropertyExist ? subPartsPathFromRoot.Length : subPartsPathFromRoot.Length - 1;
            var latestRealEntityIdx = -1;
            _relatedTypes = new List<Type>(typesMaxIndex + 1);
            try
            {
                for (int i = 0; i < typesMaxIndex; i++)
                {
                    _relatedTypes.Add(curType);
                    var curPr = curType.GetProperty(subPartsPathFromRoot[i]);
                    if (curPr == null && MappingConvention.TryGetJoinedSubclassTypeForProperty(curType, subPartsPathFromRoot[i], out Type concreteEntity, AdditionalValue))
                    {
                        curType = concreteEntity;
                        curPr = curType.GetProperty(subPartsPathFromRoot[i]);
                    }
                    if (curPr == null)
                    {
                        // Either flag turns a missing property into a false result instead of an
                        // exception.
                        if (retFalseIfNotFound | checkIsPropertyExist)
                        {
                            return false;
                        }

                        throw new ArgumentException($"Cannot find property '{subPartsPathFromRoot[i]}' in type '{curType.Name}'", nameof(subPartsPathFromRoot));
                    }

                    var propType = curPr.PropertyType;
                    var isColection = MappingConvention.IsCollectionAndItemsType(propType);
                    if (isColection.isCollection)
                    {
                        curType = isColection.itemType;
                    }
                    else
                    {
                        var typeOfProp = propType;
                        // tricky case for 'object' type when using UDF-reference extension
                        if (propType == typeof(object) && MappingConvention.IsUDF(curType))
                        {
                            var genArgsFromBaseType = curType.BaseType?.GetGenericArguments();
                            if (genArgsFromBaseType != null && genArgsFromBaseType.Length != 0)
                            {
                                var aa = UDFManagerBase.Instance.GetEntityTypeReferencedByUdf(genArgsFromBaseType[0], AdditionalValue);
                                typeOfProp = aa;
                                _udfRefEntityType = aa;
                            }
                        }

                        curType = typeOfProp;
                    }

                    if (typeof(IEntity).IsAssignableFrom(curType))
                    {
                        _propertyRealEntityType = curType;
                        latestRealEntityIdx = i;
                    }
                }
            }
            finally
            {
                // Runs even when the walk returns false or throws, so the real-entity path always
                // covers the segments up to the last entity reached.
                if (latestRealEntityIdx != -1)
                {
                    _propertyRealEntityPathFromRoot =
                        string.Join(".", subPartsPathFromRoot, 0, latestRealEntityIdx + 1);
                }
            }

            // Added only after a full walk, so on early failure _relatedTypes lacks the final type
            // and _propertyEntityType is unchanged.
            _relatedTypes.Add(curType);
            _propertyEntityType = curType;
            return true;
        }

        /// <summary>
        /// Builds the path from the same root to the nearest owning entity, e.g. "Customer.Name" on
        /// Order gives the Customer property of Order. Returns null when the property belongs to
        /// the root itself or that path cannot be built.
        /// </summary>
        public PropertyPathInfo GetPrevLevelPInfo()
        {
            if (PropertyRealEntityType == RootEntityType)
            {
                return null;
            }

            return TryCreatePropertyPathInfo(RootEntityType, PropertyRealEntityPathFromRoot);
        }

        /// <summary>
        /// Drops the first segment and re-roots at the type reached after it. Example: Order with
        /// "Customer.Address.City" gives a path rooted at Customer's type with "Address.City".
        /// Returns null for single-segment paths or a failed build. AdditionalValue is not carried
        /// over.
        /// </summary>
        public PropertyPathInfo GetRootStepPInfo()
        {
            PropertyPathInfo retVal = null;
            if (RelatedTypes.Count > 1 && PropertyPathFromRoot.Contains("."))
            {
                retVal = TryCreatePropertyPathInfo(RelatedTypes.Skip(1).First(), PropertyPathFromRoot.Substring(PropertyPathFromRoot.IndexOf('.') + 1));
            }

            return retVal;
        }

        /// <summary>
        /// Re-roots as a one-segment path on the property's owning type and keeps AdditionalValue.
        /// Returns this when the owner is already the root or the new path cannot be built.
        /// </summary>
        public PropertyPathInfo GetDirectPropertyPathInfo()
        {
            if (PropertyEntityType == RootEntityType)
            {
                return this;
            }
            var retVal = TryCreatePropertyPathInfo(PropertyEntityType, PropertyName);
            if (retVal is not null)
            {
                retVal.AdditionalValue = AdditionalValue;
            }
            return retVal ?? this;
        }

        /// <summary>
        /// The upper-invariant hash matches the == operators, which compare the same string
        /// ignoring case.
        /// </summary>
        public override int GetHashCode()
        {
            return PropertyPathWithRoot.ToUpperInvariant().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is PropertyPathInfo ppi && this == ppi;
        }

        public string ToStringExact()
        {
            // Unlike ToString, the root is written with useClassId false. The result is cached
            // until CleanCachedProps runs.
            return _toStringExact ?? (_toStringExact = MakePropertyPath(RootEntityType, PropertyPathFromRoot, AdditionalValue, _propertyExpressionsForCalculation, false));
        }

        public override string ToString()
        {
            return PropertyPathWithRoot;
        }

        public static bool operator ==(PropertyPathInfo p1, PropertyPathInfo p2)
        {
            // p2 is turned into a string, so this calls the (PropertyPathInfo, string) overload.
            // Two null instances compare equal, and a null against a non-null is unequal.
            return p1 == p2?.ToString();
        }

        public static bool operator !=(PropertyPathInfo p1, PropertyPathInfo p2)
        {
            return !(p1 == p2);
        }

        public static bool operator ==(PropertyPathInfo p, string s)
        {
            // Both sides are upper-cased with the invariant culture, so paths differing only in
            // case are equal. Two nulls give null == null, which is true.
            return p?.ToString().ToUpperInvariant() == s?.ToUpperInvariant();
        }

        public static bool operator ==(string s, PropertyPathInfo p)
        {
            return p == s;
        }

        public static bool operator !=(PropertyPathInfo p, string s)
        {
            return !(p == s);
        }

        public static bool operator !=(string s, PropertyPathInfo p)
        {
            return !(p == s);
        }

        public static implicit operator string(PropertyPathInfo p)
        {
            return p?.ToString();
        }

        public static implicit operator PropertyPathInfo(string s)
        {
            // Every string assigned to a PropertyPathInfo is parsed, so an unresolvable string
            // throws at the assignment.
            return new PropertyPathInfo(s);
        }

        /// <summary>The path a property-access lambda names, e.g. (PropertyPathInfo)(Expression&lt;Func&lt;CashFlow, object&gt;&gt;)(e =&gt; e.Account.Code).</summary>
        public static explicit operator PropertyPathInfo(LambdaExpression expression) => expression == null ? null : new PropertyPathInfo(expression);

        public static implicit operator PropertyPathInfo(ParameterBase p)
        {
            if (p == null)
                throw new ArgumentNullException(nameof(p));

            // The ParameterBase parts map to root type, path and AdditionalValue of the string
            // form.
            return new PropertyPathInfo(p.EnityType, p.PropertyPath, p.AdditionalValue);
        }

        public static implicit operator PropertyInfo(PropertyPathInfo pinfo)
        {
            if (pinfo is null)
                throw new ArgumentNullException(nameof(pinfo));

            // Goes through PropInfo, so a segment that cannot be found throws
            // PropertyNotFoundException.
            return pinfo.PropInfo;
        }

        /// <summary>
        /// Walks the declared property types segment by segment and returns the PropertyInfo of the
        /// last segment. Unlike InitPropertyEntityRelatedFields, it neither steps into collection
        /// item types nor tries joined subclasses. With noException a missing segment returns null
        /// instead of throwing.
        /// </summary>
        private static PropertyInfo InitPropInfo(PropertyPathInfo pinfo, bool noException = false)
        {
            var pathParts = pinfo.PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT);
            Type rootClass = pinfo.RootEntityType;
            PropertyInfo propInfo = null;
            foreach (string path in pathParts)
            {
                propInfo = rootClass.GetProperty(path);
                if (propInfo == null)
                {
                    if (noException)
                        return null;

                    throw new PropertyNotFoundException(rootClass, path);
                }
                rootClass = propInfo.PropertyType;
            }

            return propInfo;
        }

        /// <summary>
        /// Only these two caches depend on AdditionalValue or late-derived fields here. The other
        /// lazy fields keep their values.
        /// </summary>
        private void CleanCachedProps()
        {
            _toStringExact = null;
            _propInfo = null;
        }

        public PropertyInfo PropInfo
        {
            get
            {
                // The first successful lookup is cached. A failure throws and leaves the cache
                // empty.
                return _propInfo ?? (_propInfo = InitPropInfo(this));
            }
            set { _propInfo = value; }
        }

        public PropertyInfo TryGetPropInfo()
        {
            // Falls back to a lookup that neither throws nor caches its result.
            return _propInfo ?? InitPropInfo(this, true);
        }

        private const string PROPERTY_PATH_EXPRESSION_NOTINITED = "_propertyPathExpression not ininialised";

        public Type RootEntityType
        {
            get
            {
                if (_rootEntityType != null)
                {
                    return _rootEntityType;
                }

                if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }

                // For lambda-built instances the root is the type of the lambda's first parameter.
                _rootEntityType = _propertyPathExpression.Parameters[0].Type;
                CleanCachedProps();
                return _rootEntityType;
            }
        }

        public Type PropertyEntityType
        {
            get
            {
                if (_propertyEntityType != null)
                {
                    return _propertyEntityType;
                }

                if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }

                // Uses the default flags, so a missing segment throws ArgumentException. The walk
                // also fills _propertyRealEntityType, _relatedTypes and the real-entity path.
                InitPropertyEntityRelatedFields(RootEntityType, PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT));
                return _propertyEntityType;
            }
        }

        public Type PropertyRealEntityType
        {
            get
            {
                if (_propertyRealEntityType != null)
                {
                    return _propertyRealEntityType;
                }

                // Calculated properties use the root as their real entity and do not need a
                // lambda.
                if (IsCalculated)
                {
                    _propertyRealEntityType = _rootEntityType;
                }
                else if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }

                InitPropertyEntityRelatedFields(RootEntityType, PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT));
                return _propertyRealEntityType;
            }
        }

        public IReadOnlyCollection<Type> RelatedTypes
        {
            get
            {
                if (_relatedTypes != null)
                {
                    return _relatedTypes;
                }

                // No lambda check here. PropertyPathFromRoot throws if neither a path nor a lambda
                // is available.
                InitPropertyEntityRelatedFields(RootEntityType, PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT));
                return _relatedTypes;
            }
        }

        public string PropertyRealEntityPathFromRoot
        {
            get
            {
                if (_propertyRealEntityPathFromRoot != null)
                {
                    return _propertyRealEntityPathFromRoot;
                }

                if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }

                InitPropertyEntityRelatedFields(RootEntityType, PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT));
                return _propertyRealEntityPathFromRoot;
            }
        }

        public Type UdfRefEntityType
        {
            get
            {
                // Once _propertyEntityType is set the walk has already run, so a null here means
                // the path has no UDF reference and no new walk is started.
                if (_udfRefEntityType != null ||
                    _propertyEntityType != null)
                {
                    return _udfRefEntityType;
                }

                if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }

                InitPropertyEntityRelatedFields(RootEntityType, PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT));
                return _udfRefEntityType;
            }
        }

        public Type PropertyType
        {
            get
            {
                if (_propertyType != null)
                {
                    return _propertyType;
                }

                if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }

                // The result type is the type of the lambda's member expression, i.e. the last
                // accessed member's type.
                _propertyType = _propertyPathExpression.ToMemberExpression().Type;
                return _propertyType;
            }
        }

        public string PropertyName
        {
            get
            {
                if (_propertyName != null)
                {
                    return _propertyName;
                }

                if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }
                
                _propertyName = _propertyPathExpression.ToMemberExpression().Member.Name;
                return _propertyName;
            }
        }

        /// <summary>
        /// Built once from the owning entity type and AdditionalValue, and not reset when
        /// AdditionalValue changes.
        /// </summary>
        public PropPathIdInfo EntityIdInfo => _idInfo ?? (_idInfo = new PropPathIdInfo(PropertyEntityType, AdditionalValue));

        /// <summary>
        /// Checks the owning entity type, including inherited attributes, not the property itself.
        /// </summary>
        public bool IsPartOfCompositeId => PropertyEntityType.GetCustomAttributes(typeof(CompositeIdAttribute), true).Length != 0;

        public string ReturnAlias { get; set; }

        public long? StructureId { get; private set; }

        public string StructureFieldPath { get; private set; }

        /// <summary>
        /// Both values are set only by the structure-column branch of ParsePropertyPath.
        /// </summary>
        public bool IsImportRejectPPI => !string.IsNullOrEmpty(StructureFieldPath) && StructureId != null;

        public string PropertyPathFromRoot
        {
            get
            {
                if (_propertyPathFromRoot != null)
                {
                    return _propertyPathFromRoot;
                }

                if (_propertyPathExpression == null)
                {
                    throw new InvalidOperationException(PROPERTY_PATH_EXPRESSION_NOTINITED);
                }
                
                // Clears the caches that may have been computed before the path was known.
                _propertyPathFromRoot = _propertyPathExpression.MemberWithoutInstance();
                CleanCachedProps();
                return _propertyPathFromRoot;
            }
        }

        /// <summary>
        /// Built with useClassId true and including the calculation inputs. This cache is not reset
        /// by CleanCachedProps.
        /// </summary>
        public string PropertyPathWithRoot => _propertyPathWithRoot ?? (_propertyPathWithRoot = MakePropertyPath(RootEntityType, PropertyPathFromRoot, AdditionalValue, PropertyExpressionsForCalculation));

        public string PropertyPath_AsFieldName =>
            _propertyPathAsFieldName ?? (_propertyPathAsFieldName = GetPropertyPath_AsFieldName(RootEntityType, PropertyPathFromRoot, AdditionalValue));

        public static string GetPropertyPath_AsFieldName(Type type, string propertyPath, string additionalValue)
        {
            return _getPropertyPath_AsFieldName(type, propertyPath, additionalValue);
        }

        /// <summary>
        /// Memoized for each (type, path, additional value). The pieces are joined with '_', then
        /// every '#', '.' and '=' becomes '_'. Example: Ns.Order, "Customer.Name", no extra gives
        /// "Ns_Order_Customer_Name".
        /// </summary>
        private static readonly Func<Type, string, string, string> _getPropertyPath_AsFieldName = CacheHelper.MemoizeGlobal<Type, string, string, string>((type, propertyPath, additionalValue) =>
        {
            var strBuilder = PooledStringBuilder.Get();
            strBuilder.Append(type.FullName).Append('_').Append(propertyPath);
            if (!string.IsNullOrWhiteSpace(additionalValue))
                strBuilder.Append('_').Append(_additionalValueForFieldName(additionalValue));
            strBuilder.Replace('#', '_').Replace('.', '_').Replace('=', '_');
            return PooledStringBuilder.GetStringAndRelease(strBuilder);
        }, "PropertyPathInfo#_getPropertyPath_AsFieldName", true);

        /// <summary>
        /// Non-import-reject values pass through unchanged. For import-reject values, only the text
        /// between the first '#' after "STRUCTURE_FIELD_PATH=" and the '#' before "STRUCTURE_ID="
        /// is kept, with '#' turned into '_'. Example: "STRUCTURE_FIELD_PATH=A#B#STRUCTURE_ID=5"
        /// gives "B".
        /// </summary>
        private static readonly Func<string, string> _additionalValueForFieldName = CacheHelper.MemoizeGlobal<string, string>(additionalValue =>
        {
            // Support import reject
            if (string.IsNullOrWhiteSpace(additionalValue) || !ImportRejectHQLFilterHelper.IsAdditionalValueForImportReject(additionalValue))
                return additionalValue;

            var startIdx = additionalValue.IndexOf("STRUCTURE_FIELD_PATH=", StringComparison.Ordinal) + "STRUCTURE_FIELD_PATH=".Length;
            var startIdx2 = additionalValue.IndexOf("#", startIdx, StringComparison.Ordinal) + 1;
            var lastIdx = additionalValue.IndexOf("STRUCTURE_ID=", StringComparison.Ordinal) - 1;
            return additionalValue.Substring(startIdx2, lastIdx - startIdx2).Replace('#', '_');
        }, "PropertyPathInfo#_additionalValueForFieldName", true);

        public string AdditionalValue
        {
            get => _additionalValue;
            private set
            {
                // Caches are cleared before storing, so ToStringExact and PropInfo are rebuilt
                // with the new value.
                CleanCachedProps();
                _additionalValue = value;
            }
        }

        /// <summary>
        /// Null becomes empty, which the memoized function returns unchanged.
        /// </summary>
        public string AdditionalValueForFieldName => _additionalValueForFieldName(AdditionalValue ?? string.Empty);

        public bool IsFromDetail => MappingConvention.IsDetailProperty(RootEntityType, PropertyPathFromRoot, AdditionalValue);

        private static readonly char[] PROP_SEPARATOR_SPLIT_TYPENM_CALCS = new char[] {'#'};

        public bool IsCalculated
        {
            get
            {
                // Recomputed on every call from the cached full string. It is true only for two or
                // three '#' segments where the path segment contains '='. Structure-column paths
                // with five or more segments never count as calculated.
                var arr = PropertyPathWithRoot.Split(PROP_SEPARATOR_SPLIT_TYPENM_CALCS);
                int l = arr.Length;
                return l >= 2 && l <= 3 && arr[1].IndexOf('=') >= 0;
            }
        }

        public Func<object[], object, object> CalculationExpression { get; private set; }

        private static readonly List<LambdaExpression> _emptyExprList = new List<LambdaExpression>();

        /// <summary>
        /// Each call returns a new copy of the inputs. When there are none, it returns one static
        /// empty list shared by every instance, so changes made to it are seen everywhere.
        /// </summary>
        public IList<LambdaExpression> PropertyExpressionsForCalculation => _propertyExpressionsForCalculation != null
            ? new List<LambdaExpression>(_propertyExpressionsForCalculation)
            : _emptyExprList;

        public IReadOnlyList<Func<string, string>> FilterCalcExpressions { get; private set; }

        public string FilterRowReplacementHash { get; private set; }

        public string Delimiter { get; private set; }

        public IReadOnlyCollection<int> FilterableSubfields { get; private set; }

        /// <summary>
        /// Built once, with one path per calculation input in the same order. The list is empty
        /// when there are no inputs.
        /// </summary>
        public IList<PropertyPathInfo> PropertiesForCalculation => _propertiesForCalculation ?? (_propertiesForCalculation = GetPropertiesForCalculation());

        /// <summary>
        /// The cast works because GetPropsForCalc returns either a List&lt;string&gt; or an empty
        /// string array, and both implement IList&lt;string&gt;.
        /// </summary>
        public IList<string> PropertiesForCalculationSimplePaths => _propertiesForCalculationSimplePaths ?? (_propertiesForCalculationSimplePaths = (IList<string>)GetPropsForCalc(PropertyPathFromRoot, PropertyExpressionsForCalculation));

        /// <summary>
        /// The first calculation input counts as the main one.
        /// </summary>
        public PropertyPathInfo MainCalcProperty => IsCalculated ? PropertiesForCalculation[0] : null;

        /// <summary>
        /// Reads the public field whose name is PropertyPath_AsFieldName from a generated object.
        /// PropertyNotFoundException is thrown when that field does not exist.
        /// </summary>
        public object GetPropertyValueForDynamicObject(object generatedObject)
        {
            if (generatedObject == null)
                throw new ArgumentNullException(nameof(generatedObject));

            Type type = generatedObject.GetType();
            var fieldInfo = type.GetField(PropertyPath_AsFieldName);
            if (fieldInfo != null)
            {
                return fieldInfo.GetValue(generatedObject);
            }

            throw new PropertyNotFoundException(type, PropertyPath_AsFieldName);
        }

        /// <summary>
        /// Only PropertyNotFoundException is turned into false. Every other exception reaches the
        /// caller.
        /// </summary>
        public bool TryGetPropertyValueForEntityObject(object entityObject, out object resultVal, bool createAbsentPathParts = false)
        {
            resultVal = null;
            try
            {
                resultVal = GetPropertyValueForEntityObject(entityObject, createAbsentPathParts);
                return true;
            }
            catch (PropertyNotFoundException e)
            {
                return false;
            }
        }

        /// <summary>
        /// Walks the path on a live object and uses each value's runtime type, so properties of
        /// subclasses are found. A null along the way ends the walk and returns null. With
        /// createAbsentPathParts, an instance is created with the declared type's parameterless
        /// constructor and assigned instead, unless the null is the entity itself.
        /// </summary>
        public object GetPropertyValueForEntityObject(object entityObject, bool createAbsentPathParts = false)
        {
            var pathsFromRoot = PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT);
            object curObj = entityObject;

            object parentCurObject = null;
            Type rootType = RootEntityType;
            PropertyInfo curPr = null;

            foreach (string pathItem in pathsFromRoot)
            {
                if (curObj == null)
                {
                    // A null entity is met with curPr still null, so the walk always stops and
                    // returns null, even with createAbsentPathParts.
                    if (!createAbsentPathParts || curPr == null || parentCurObject == null)
                    {
                        break;
                    }
                    
                    // rootType still holds the declared type of the previous property here, so
                    // that type is instantiated.
                    curObj = rootType.GetConstructorOrRaise(Type.EmptyTypes).Invoke(Array.Empty<object>());
                    curPr.SetValue(parentCurObject, curObj);
                }
                else
                {
                    rootType = curObj.GetType();
                }

                // The walk stops at a set, and the set is returned in place of the remaining
                // segments.
                if (rootType.IsGenericInterfaceImplementation(typeof(ISet<>)))
                {
                    // NOTE: ISet contains Count property. But we do not have to go into it.
                    break;
                }

                curPr = rootType.GetProperty(pathItem);
                // A property declared only on a joined subclass is read after unproxying. The
                // object's runtime type must be exactly that subclass, or
                // PropertyNotFoundException is thrown.
                if (curPr == null && MappingConvention.TryGetJoinedSubclassTypeForProperty(rootType, pathItem, out Type concreteEntity, AdditionalValue))
                {
                    curPr = concreteEntity.GetProperty(pathItem);
                    if (rootType.IsNHibProxy())
                    {
                        curObj = curObj.UnProxy();
                    }
                    
                    if(concreteEntity != curObj.GetType())
                        throw new PropertyNotFoundException(curObj.GetType(), pathItem);
                }

                if (curPr == null)
                    throw new PropertyNotFoundException(rootType, pathItem);
                
                rootType = curPr.PropertyType;

                parentCurObject = curObj;
                curObj = curPr.GetValue(curObj, null);
            }
            
            return curObj;
        }

        /// <summary>
        /// Walks the declared property types, without runtime types or joined subclasses, and
        /// assigns val to the last property. A missing middle object is created with Activator when
        /// createPath is set. Otherwise ArgumentNullException is thrown with the segments walked so
        /// far as the message.
        /// </summary>
        public void SetPropertyValueForEntityObject(object entityToModify, object val, bool createPath = true)
        {
            if (entityToModify == null)
                throw new ArgumentNullException(nameof(entityToModify));

            var pathsFromRoot = PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT);
            Type rootType = RootEntityType;
            PropertyInfo curPr = null;

            var sbPath = PooledStringBuilder.Get();
            for (int i = 0; i < pathsFromRoot.Length; i++)
            {
                var pathItem = pathsFromRoot[i];
                curPr = rootType.GetProperty(pathItem);
                if (curPr == null)
                {
                    throw new PropertyNotFoundException(rootType, pathItem);
                }

                rootType = curPr.PropertyType;
                sbPath.Append(pathItem);
                // Only middle segments are read and followed. The last segment's PropertyInfo is
                // kept in curPr for the assignment below.
                if (i < pathsFromRoot.Length - 1)
                {
                    var nextObj = curPr.GetValue(entityToModify, null);
                    if (nextObj == null)
                    {
                        if (createPath)
                        {
                            nextObj = Activator.CreateInstance(rootType);
                            curPr.SetValue(entityToModify, nextObj);
                        }
                        else
                        {
                            throw new ArgumentNullException(sbPath.ToString());
                        }
                    }

                    entityToModify = nextObj;
                }
            }

            PooledStringBuilder.Free(sbPath);

            if (curPr == null)
            {
                throw new PropertyNotFoundException(RootEntityType, PropertyPathFromRoot);
            }

            curPr.SetValue(entityToModify, val);
        }

        private bool? _canBeNull;

        /// <summary>
        /// Computed from NHibernate metadata on first use and cached for the instance's lifetime.
        /// </summary>
        public bool CanBeNull => (bool) (_canBeNull ?? (_canBeNull = CheckIfCanBeNull()));

        /// <summary>
        /// Returns false when the root is not mapped. For a property of the root itself, it returns
        /// that property's mapped nullability, or false if the name is not among the mapped
        /// property names. For a longer path it walks the metadata: a nullable middle step gives
        /// true, the last step gives its own nullability, and an unmapped name or a step without
        /// class metadata gives false.
        /// </summary>
        private bool CheckIfCanBeNull()
        {
            var sessionHelper = IocContainer.Get<ISessionHelper>();

            IClassMetadata classMetaData = sessionHelper.SessionFactory.GetClassMetadata(RootEntityType);

            if (classMetaData == null) return false;

            if (RootEntityType.FullName == PropertyRealEntityType.FullName)
            {
                int index = Array.IndexOf(classMetaData.PropertyNames, PropertyName);
                return index != -1 && classMetaData.PropertyNullability[index];
            }

            var pathsFromRoot = PropertyPathFromRoot.Split(PROP_SEPARATOR_SPLIT);
            IClassMetadata localClassMetaData = classMetaData;
            for (int i = 0; i < pathsFromRoot.Length; i++)
            {
                var pathItem = pathsFromRoot[i];
                int index = Array.IndexOf(localClassMetaData.PropertyNames, pathItem);
                if (index == -1) return false;
                var isNullable = localClassMetaData.PropertyNullability[index];
                if (i == pathsFromRoot.Length - 1)
                {
                    return isNullable;
                }

                // A nullable middle association means the whole path can be null, whatever the
                // later steps allow.
                if (isNullable) return true;

                IType type = localClassMetaData.PropertyTypes[index];

                // The next metadata is looked up by the NHibernate type name. Types with no class
                // metadata end the walk with false.
                localClassMetaData = sessionHelper.SessionFactory.GetClassMetadata(type.Name);

                if (localClassMetaData == null) return false;
            }

            return false;
        }

        private List<PropertyPathInfo> GetPropertiesForCalculation()
        {
            // PropertyExpressionsForCalculation never returns null, so the result is an empty list
            // for non-calculated paths.
            var exps = PropertyExpressionsForCalculation;
            return exps
                ?.Select(lambda => new PropertyPathInfo(lambda))
                .ToList();
        }

        public bool IsPropertyMapped()
        {
            // Calculated paths count as unmapped. A plain path counts as mapped when no member of
            // that name is found, or when the convention does not mark the first match as not
            // mapped.
            var members = _propertyExpressionsForCalculation?.Count > 0 ? null : PropertyEntityType.GetMember(PropertyName);
            return members != null && (members.Length == 0 || !MappingConvention.IsMemberNotMapped(members[0]));
        }

        /// <summary>
        /// Fills the argument array in input order by matching each input's path against the keys
        /// with ordinal comparison. A missing key gives null. Leftover dictionary entries are added
        /// after the inputs in enumeration order. Example: inputs [Amount, Rate] and {Amount:10,
        /// Rate:2, Extra:5} give [10, 2, 5].
        /// </summary>
        public object GetCalculatedPropertyValue(IDictionary<string, object> propertiesUsedForCalculation, object preCalcActionResult)
        {
            if (_propertyExpressionsForCalculation == null)
            {
                return null;
            }

            if (propertiesUsedForCalculation == null)
            {
                throw new ArgumentNullException(nameof(propertiesUsedForCalculation));
            }

            int len = _propertyExpressionsForCalculation.Count;
            // The array is large enough for every input and every dictionary entry, whichever
            // count is larger.
            var propertyValuesForCalculation = new object[len < propertiesUsedForCalculation.Count ? propertiesUsedForCalculation.Count : len];
            var copy = new Dictionary<string, object>(propertiesUsedForCalculation);

            for (int pIdx = 0; pIdx < len; pIdx++)
            {
                var property = _propertyExpressionsForCalculation[pIdx].GetPropertyExpressionStringWithSkiped(1);
                var val = propertiesUsedForCalculation.FirstOrDefault(p => string.CompareOrdinal(p.Key, property) == 0);
                propertyValuesForCalculation[pIdx] = val.Value;
                copy.Remove(val.Key);
            }

            // Checked before the extras are added, so only the inputs' values decide. When all are
            // null, the delegate is not called.
            if (propertyValuesForCalculation.All(a => a == null))
            {
                return null;
            }

            if (copy.Count > 0)
            {
                var tmpArr = copy.Values.ToArray();
                int j = 0;
                for (int i = len; i < len + tmpArr.Length; i++)
                {
                    propertyValuesForCalculation[i] = tmpArr[j++];
                }
            }

            return CalculationExpression(propertyValuesForCalculation, preCalcActionResult);
        }

        /// <summary>
        /// Like the overload above, but the keys come from GenerateColumnAlias. Only the first
        /// input's key uses the requested aggregate. Without groupingAfterQuery, the first input's
        /// value is returned as is, without calling the delegate. There is no all-null check here.
        /// </summary>
        public object GetCalculatedPropertyValue(IDictionary<string, object> propertiesUsedForCalculation, object preCalcActionResult, bool groupingAfterQuery, AggregateFunction aggregate)
        {
            if (_propertyExpressionsForCalculation == null)
            {
                return null;
            }

            if (propertiesUsedForCalculation == null)
            {
                throw new ArgumentNullException(nameof(propertiesUsedForCalculation));
            }

            int len = _propertyExpressionsForCalculation.Count;
            var propertyValuesForCalculation = new object[len < propertiesUsedForCalculation.Count ? propertiesUsedForCalculation.Count : len];
            var copy = new Dictionary<string, object>(propertiesUsedForCalculation);

            for (int pIdx = 0; pIdx < len; pIdx++)
            {
                var propertyPathInfo = PropertiesForCalculation[pIdx];
                // if grouping after query, the function is a part of query and given propertyPathInfo should by aggregated,
                // we do not need aggregation for inner calculated fields
                var property = EntityExtenderHelperEx.GenerateColumnAlias(this, pIdx == 0 ? aggregate : AggregateFunction.None, false, null, propertyPathInfo);
                var val = propertiesUsedForCalculation.FirstOrDefault(p => string.CompareOrdinal(p.Key, property) == 0);
                if (!groupingAfterQuery)
                    return val.Value;
                propertyValuesForCalculation[pIdx] = val.Value;
                copy.Remove(val.Key);
            }

            if (copy.Count > 0)
            {
                var tmpArr = copy.Values.ToArray();
                int j = 0;
                for (int i = len; i < len + tmpArr.Length; i++)
                {
                    propertyValuesForCalculation[i] = tmpArr[j++];
                }
            }

            return CalculationExpression(propertyValuesForCalculation, preCalcActionResult);
        }

        public void FillInfoForCalculatedProperty(PropertyPathInfo calcProp)
        {
            if ((object) calcProp == null)
                throw new ArgumentNullException(nameof(calcProp));

            // The calculation settings are copied one at a time.
            // SetCalculationExpressionReturnType throws when this path is not calculated, after
            // the first two settings have already been copied.
            SetCalculationExpression(calcProp.CalculationExpression);
            SetFilterCalcExpressions(calcProp.FilterCalcExpressions);
            SetCalculationExpressionReturnType(calcProp.PropertyType);
            SetFilterRowReplacementHash(calcProp.FilterRowReplacementHash);
            SetCalcDelimiter(calcProp.Delimiter);
            SetFilterableSubfields(calcProp.FilterableSubfields);
        }

        public void SetCalculationExpression(Func<object[], object, object> calculationExpression)
        {
            CalculationExpression = calculationExpression;
        }

        public void SetFilterCalcExpressions(IReadOnlyList<Func<string, string>> filterCalcExpressions)
        {
            FilterCalcExpressions = filterCalcExpressions;
        }

        public void SetCalculationExpressionReturnType(Type type)
        {
            // Only calculated paths may change their result type, because a plain path's type
            // comes from its property.
            if (!IsCalculated)
            {
                throw new InvalidOperationException("Operation is supported for calculated properties only");
            }

            _propertyType = type;
        }

        public void SetFilterRowReplacementHash(string filterRowReplacementHash)
        {
            FilterRowReplacementHash = filterRowReplacementHash;
        }

        public void SetCalcDelimiter(string delimiter)
        {
            Delimiter = delimiter;
        }

        public void SetFilterableSubfields(IReadOnlyCollection<int> filterableSubfields)
        {
            FilterableSubfields = filterableSubfields;
        }

        public Func<string, string> FilterCalcExpression(int i)
        {
            // Returns null instead of throwing when there are no filter expressions or i is past
            // the end.
            if (FilterCalcExpressions == null || i >= FilterCalcExpressions.Count)
                return null;
            return FilterCalcExpressions[i];
        }

        /// <summary>
        /// Takes the text after "STRUCTURE_ID=" up to the next '#' or the end. Example:
        /// "...#STRUCTURE_ID=42" gives "42".
        /// </summary>
        private static string GetStructureIdFromPropertyPath(string propertyPath)
        {
            var index = propertyPath.IndexOf("STRUCTURE_ID=", StringComparison.Ordinal) + "STRUCTURE_ID=".Length;
            var nextIndex = propertyPath.IndexOf("#", index, StringComparison.Ordinal);
            if (nextIndex == -1) nextIndex = propertyPath.Length;

            var size = (nextIndex - index) ;
            return propertyPath.Substring(index, size);
        }

        /// <summary>
        /// Takes the text after "STRUCTURE_FIELD_PATH=" up to the character before "STRUCTURE_ID=",
        /// which drops the separating '#'. Example: "STRUCTURE_FIELD_PATH=A#B#STRUCTURE_ID=5" gives
        /// "A#B".
        /// </summary>
        private static string GetStructureFieldPathFromPropertyPath(string propertyPath)
        {
            var index = propertyPath.IndexOf("STRUCTURE_FIELD_PATH=", StringComparison.Ordinal) + "STRUCTURE_FIELD_PATH=".Length;
            var size = (propertyPath.IndexOf("STRUCTURE_ID=", StringComparison.Ordinal) - index - 1);
            return propertyPath.Substring(index, size);
        }

        /// <summary>
        /// Appends the derived lambda's path to the base path's full string, e.g. "root#Items" plus
        /// "Amount" gives "root#Items.Amount". subclassName is "#Name" when the derived root is a
        /// joined subclass, so the name ends up as the third segment, which the joined-subclass
        /// lookups receive as AdditionalValue.
        /// </summary>
        private static string GetPropertyPathWithSubclassName<TBaseEntity, TBId, TEntity, TId>(Expression<Func<TBaseEntity, object>> basePropertyExpression, Expression<Func<TEntity, object>> derivedPropertyExpression, out string subclassName)
            where TBaseEntity : Entity<TBId>
            where TBId : IEquatable<TBId>
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            var basePpi = new PropertyPathInfo(basePropertyExpression);
            var derivedPpi = new PropertyPathInfo(derivedPropertyExpression);

            subclassName = derivedPpi.RootEntityType.IsJoinedSubClass() ? "#" + derivedPpi.RootEntityType.Name : string.Empty;

            return basePpi.PropertyPathWithRoot + '.' + derivedPpi.PropertyPathFromRoot;
        }

        public static PropertyPathInfo Create<TBaseEntity, TBId, TEntity, TId>(Expression<Func<TBaseEntity, object>> basePropertyExpression, Expression<Func<TEntity, object>> derivedPropertyExpression, string additionalValue = null)
            where TBaseEntity : Entity<TBId>
            where TBId : IEquatable<TBId>
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            var propertyPath = GetPropertyPathWithSubclassName<TBaseEntity, TBId, TEntity, TId>(basePropertyExpression, derivedPropertyExpression, out string subclassName);
            // An empty additionalValue adds nothing. Otherwise it is added as one more '#' segment
            // after any subclass name.
            additionalValue = additionalValue.IsNullOrEmpty() ? string.Empty : "#" + additionalValue;
            return new PropertyPathInfo(propertyPath + subclassName + additionalValue);
        }

        public static PropertyPathInfo Create<TBaseEntity, TBId, TCollectionEntity, TCId, TEntity, TId>(Expression<Func<TBaseEntity, object>> basePropertyExpression, Expression<Func<TCollectionEntity, object>> derivedPropertyExpression, Expression<Func<TEntity, object>> collectionDerivedPropertyExpression)
            where TBaseEntity : Entity<TBId>
            where TBId : IEquatable<TBId>
            where TCollectionEntity : Entity<TCId>
            where TCId : IEquatable<TCId>
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            // The subclass name goes after the full three-level path, so it stays the last
            // segment.
            var propertyPath = GetPropertyPathWithSubclassName<TBaseEntity, TBId, TCollectionEntity, TCId>(basePropertyExpression, derivedPropertyExpression, out string subclassName);
            var ppi = new PropertyPathInfo(collectionDerivedPropertyExpression);

            return new PropertyPathInfo(propertyPath + '.' + ppi.PropertyPathFromRoot + subclassName);
        }

        public static PropertyPathInfo CreateForUdfRef<TUdf, TUdfEntValue>(
            Expression<Func<TUdf, object>> udfExpr,
            string udfName,
            Expression<Func<TUdfEntValue, object>> udfValExpr)
        {
            // The UDF name becomes AdditionalValue, which the walk needs to resolve the
            // object-typed UDF value property to the referenced entity.
            var udfPpi = Create(udfExpr, udfName);
            var udfValPpi = New(udfValExpr);
            // The UDF path and the value path are joined with '.' under the UDF's root type.
            return new PropertyPathInfo(udfPpi.RootEntityType, udfPpi.PropertyPathFromRoot + '.' + udfValPpi.PropertyPathFromRoot, udfPpi.AdditionalValue);
        }

        public static PropertyPathInfo Create<T, TProp>(Expression<Func<T, TProp>> expr, string additionalValue = null)
        {
            return new PropertyPathInfo(expr, additionalValue);
        }

        public static PropertyPathInfo Create<TEntity, TProp, TProjEntity, TProjProp>(Expression<Func<TEntity, TProp>> propExp, Expression<Func<TProjEntity, TProjProp>> aliasExp)
        {
            return new PropertyPathInfo(propExp, aliasExp);
        }
    }
}
