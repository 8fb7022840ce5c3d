/*
 * Resolves display captions for entities, properties, property paths, enums, grid columns and
 * controller actions. It reads DisplayAttribute, DisplayEntityNameAttribute and
 * DisplayResourceAttribute metadata, walking up the type hierarchy where needed, and falls back to
 * a "lbl:"-prefixed raw name when nothing is found. Property captions are cached per type, name,
 * LCID and flag, but only in display-localization mode 0; enum captions, attribute lookups and
 * resource reads go through globally memoized delegates. While IsTestingLocalization is on, each
 * fallback records its caller and arguments in NonLocalizedObjects. The nested
 * CalculatedLocalizedString holds a chain of resource-key templates with typed parameters,
 * round-trips through XML and resolves each parameter with the caption methods here.
 */
#nullable enable
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MiroLin.BL.Localization
{
    /// <summary>
    /// All members are static, so the caches and the testing flag below are shared by every caller
    /// in the process. Caption lookups return resolved text or a "lbl:" fallback, and callers
    /// cannot tell these apart except through IsNotLocalized.
    /// </summary>
    public class LocalizationHelper : BaseLocalizationHelper
    {

        /// <summary>
        /// Marks a caption that could not be localized. IsNotLocalized tests for it so that an
        /// unlocalized entity caption is never used as a property caption.
        /// </summary>
        private const string _LBL_PREFIX = "lbl:";
        /// <summary>
        /// Compared with PropertyRealEntityType.Name so that a path into the UDF dictionary is
        /// captioned as a UDF field.
        /// </summary>
        private const string _LBL_UDFDictionary = "UDFDictionary";

        /// <summary>
        /// When true, DisplayLocalizationConst returns 1 whatever the per-usage setting is, and
        /// that also stops GetPropertyCaption from reading or writing its cache.
        /// </summary>
        public static bool ShowKey = false;

        #region Testing

        private static bool _isTestingLocalization;
        /// <summary>
        /// Supplies the LCID for the caption and enum caches and the culture for GetEntityCaption.
        /// </summary>
        public static CultureInfo CurrentUserCultureInfo => PerUsageOperationCache.CurrentUserCultureInfo;

        /// <summary>
        /// Turning the flag off clears NonLocalizedObjects, so each testing session starts empty;
        /// turning it on keeps what was already collected.
        /// </summary>
        public static bool IsTestingLocalization
        {
            get { return _isTestingLocalization; }
            set
            {
                _isTestingLocalization = value;
                if (!_isTestingLocalization)
                    NonLocalizedObjects.Clear();
            }
        }

        /// <summary>
        /// Key is CombineParamsHash of the argument tuples passed to AddDefaultPrefix. The value
        /// holds the caller's method name, the container type and a text such as "(enumStr: A,
        /// enumType: N.E) = A". Entries are only added, so the first caller for a hash is the one
        /// kept, and two argument sets with the same hash count as one entry.
        /// </summary>
        public static readonly SimpleCache<int, (string method, Type? type, string calculatedStr)> NonLocalizedObjects = new SimpleCache<int, (string method, Type? type, string calculatedStr)>("LocalizationHelper#NonLocalizedObjects");

        /// <summary>
        /// Key is (containerType, propertyName, lcid, showPropTypeNameIfNotFound). defaultCaption
        /// is not part of the key, so once a caption is stored for a key, later calls with another
        /// default get the stored value back.
        /// </summary>
        private static readonly SimpleCache<(Type, string, int, bool), string> _propCaptions = new SimpleCache<(Type, string, int, bool), string>("LocalizationHelper#_propCaptions");

        /// <summary>
        /// Order-dependent hash: it starts at 17 and folds each tuple in as hash*31 + tupleHash.
        /// The same pairs in another order give a different value, and an empty sequence gives 17.
        /// </summary>
        internal static int CombineParamsHash(IEnumerable<(string, string)> prms)
        {
            int hashCode = 17;
            foreach (var tuple in prms)
            {
                // unchecked lets the multiplication wrap on overflow instead of throwing in a
                // checked build.
                unchecked
                {
                    hashCode = (hashCode * 31) + tuple.GetHashCode();
                }
            }
            return hashCode;
        }

        /// <summary>
        /// Builds the fallback caption. If containerType has a public property named caption, and
        /// that property's type (or its item type, for a collection) is a component or implements
        /// IEntity, the result is the entity caption followed by " (lbl:Name)". Otherwise it is
        /// "lbl:Name". Example: a Lines property holding a collection of Line entities gives
        /// GetEntityCaption(Line) + " (lbl:Lines)", and that entity caption can itself be a "lbl:"
        /// fallback.
        /// </summary>
        static string AddDefaultPrefixImpl(string caption, Type? containerType)
        {
            // check if property is type of complex component or entity or collection(take to account generic collection arg)
            PropertyInfo? property = containerType.GetProperty(caption);
            string defaultRes = _LBL_PREFIX + caption;

            if (property == null) return defaultRes;

            var type = property.PropertyType;
            // The returned tuple is (is a collection, item type). Unwrapping it lets a collection
            // of entities get the same bracketed form as a single entity reference.
            var isCollection = MappingConvention.IsCollectionAndItemsType(type);
            if (isCollection.Item1)
                type = isCollection.Item2;

            bool isComponent = MappingConvention.IsComponent(type);
            // Plain scalar properties and names that match no property keep the bare "lbl:" form.
            if (!isComponent && !type.IsImplementInterface(typeof(IEntity))) return defaultRes;

            //collections and components must be separated from simple props
            return GetEntityCaption(type) + " (" + defaultRes + ")";
        }

        /// <summary>
        /// Outside testing mode this only delegates. In testing mode it records the fallback in
        /// NonLocalizedObjects, except for types whose full name contains Controller, IndexModel or
        /// Stub and for types marked NonLocalizable. The result returned is the same in both modes.
        /// </summary>
        static string AddDefaultPrefix(string caption, Type? containerType, params (string, string)[] vars)
        {
            if (!IsTestingLocalization)
                return AddDefaultPrefixImpl(caption, containerType);

            var typeFullName = containerType?.FullName ?? "";

            // A null containerType yields an empty name here, so it passes this filter and reaches
            // the throw below. Outside testing mode a null container goes straight to
            // AddDefaultPrefixImpl.
            if (typeFullName.Contains("Controller") || typeFullName.Contains("IndexModel") || typeFullName.Contains("Stub"))
                return AddDefaultPrefixImpl(caption, containerType);

            if (containerType == null)
                throw new ArgumentNullException("containerType");

            // Frame 0 is this method and frame 1 is its direct caller (for example
            // GetEnumElementCaption), whose name is stored with the entry.
            var frame = new StackTrace();
            var method = frame.GetFrame(1).GetMethod().Name;

            // The hash covers only the argument tuples, not the caption or the caller. The
            // NonLocalizable check uses inherit false, so a flag set on a base class does not
            // exempt a derived type.
            int hash = CombineParamsHash(vars);
            if (!(containerType.GetCustomAttribute<DisplayResourceAttribute>(false)?.NonLocalizable ?? false)
                && !NonLocalizedObjects.ContainsKey(hash))
            {
                // The earlier ContainsKey check avoids building the text for a hash that is
                // already stored; TryAdd absorbs a concurrent insert of the same hash.
                NonLocalizedObjects.TryAdd(hash, (method, containerType, $"({string.Join(", ", vars.Select(v => v.Item1 + ": " + v.Item2))}) = {caption}"));
            }
            return AddDefaultPrefixImpl(caption, containerType);
        }

        /// <summary>
        /// A null caption counts as localized (false). The comparison is ordinal, so only the exact
        /// lowercase prefix matches.
        /// </summary>
        static bool IsNotLocalized(string caption)
        {
            return caption?.StartsWith(_LBL_PREFIX, StringComparison.Ordinal) ?? false;
        }

        #endregion Testing

        #region GetPropertyCaption

        /// <summary>
        /// Resolution order: a DisplayAttribute on the property; then DisplayResourceAttribute up
        /// the container hierarchy, keyed by the name and then by "ContainerName_Name"; then the
        /// shared SR resource; then, if allowed, the caption of the property's Entity type; then
        /// defaultCaption; and last the "lbl:" fallback. Example: "Customer_DDL_Id" on Order looks
        /// up "Customer", then "Order_Customer".
        /// </summary>
        static string? GetLocalizedPropertyCaption(Type containerType, string propertyName, bool showPropertyTypeNameIfNotFound, string? defaultCaption = null)
        {
            // Both suffixes are removed wherever they occur, not only at the end, so
            // "Owner_DDL_Id" becomes "Owner".
            var propName = propertyName.Replace("_DDL_Id", string.Empty).Replace("_SSL_Id", string.Empty);
            // The path is built from the unstripped propertyName, and the final fallback also uses
            // that original name.
            var propertyPathInfo = PropertyPathInfo.TryCreatePropertyPathInfo(containerType, propertyName);
            // A view model's property hiding its entity's (IViewModel.Owner over a link's Owner) is the one looked up.
            PropertyInfo? propInfo = propertyPathInfo?.PropInfo ?? containerType.GetProperty(propName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) ?? containerType.GetProperty(propName);
            // When the name resolves as a path, the resource lookup switches to the path's
            // PropertyEntityType and PropertyName. The propInfo chosen above keeps coming from the
            // path.
            if (propertyPathInfo is not null)
            {
                containerType = propertyPathInfo.PropertyEntityType;
                propName = propertyPathInfo.PropertyName;
            }
            bool showPropertyTypeNameIfNotFoundBasedOnAttr = false;
            if (propInfo != null)
            {
                // With inherit false, a DisplayAttribute on an overridden base declaration is not
                // seen.
                var displayAttribute = propInfo.GetCustomAttribute<DisplayAttribute>(false);
                // DisplayAttribute.GetName reads from its ResourceType when one is set, otherwise
                // it returns Name as written. This short-circuits every resource lookup below.
                if (!string.IsNullOrEmpty(displayAttribute?.Name))
                    return displayAttribute.GetName();

                // The attribute lets a property opt in to the entity-type fallback even when the
                // caller passed false.
                showPropertyTypeNameIfNotFoundBasedOnAttr = propInfo.GetCustomAttribute<PropertyTypeDisplayNameAsPropDisplayNameAttribute>(false) != null;
            }

            // The lambda ignores the walked type r, so every level of the hierarchy is asked for
            // the same two keys: propName and containerType.Name + "_" + propName.
            string? captionValue = GetLocalizedNameFromBase(containerType, (r, attr) =>
            {
                var value = attr?.GetDisplayName(propName);
                return value == null ? attr?.GetDisplayName(containerType.Name + "_" + propName) : value;
            });
            if (string.IsNullOrEmpty(captionValue))
                captionValue = new DisplayResourceAttribute(typeof(SR)).GetDisplayName(propName);

            // Only property types that derive from Entity qualify. The collection item type is not
            // unwrapped here, so collection properties never take this branch.
            if ((showPropertyTypeNameIfNotFound || showPropertyTypeNameIfNotFoundBasedOnAttr) && string.IsNullOrEmpty(captionValue) &&
                propInfo?.PropertyType.IsSubclassOf(typeof(Entity)) == true)
            {
                string entityCaption = GetEntityCaption(propInfo.PropertyType);
                // An entity caption that is itself a fallback is rejected, so the property
                // fallback below is used instead.
                if (!IsNotLocalized(entityCaption))
                    captionValue = entityCaption;
            }
            // Null and empty defaultCaption are both treated as absent. The recorded arguments are
            // the container's full name and the original property name.
            return string.IsNullOrEmpty(captionValue) ? (string.IsNullOrEmpty(defaultCaption) ? AddDefaultPrefix(propertyName, containerType, ("containerType", containerType?.FullName), ("propertyName", propertyName)) : defaultCaption) : captionValue;
        }

        /// <summary>
        /// A non-empty propertyCaption is returned unchanged. Otherwise the caption is looked up by
        /// container and name with the given lcid and mode, and with no default.
        /// </summary>
        public static string GetLocalizedPropertyCaptionIncludeExtenderInfo(Type containerType, Type propertyType, string propertyName,
            int lcid = -1, int dispLocalizeConsts = -1, string? propertyCaption = "")
        {

            if (string.IsNullOrEmpty(propertyCaption))
                propertyCaption = GetPropertyCaption(containerType, propertyName, null, lcid, dispLocalizeConsts);

            return propertyCaption;
        }

        /// <summary>
        /// Composite template: GetPropertyCaption(PropertyPathInfo, out ...) fills it with the
        /// parent segment caption and the last segment caption to make the short caption.
        /// </summary>
        public static string PropertyCaptionTemplate => SR.PropertyCaptionTemplate;

        public static string? GetPropertyCaption(
            Type? containerType,
            string propertyName,
            string? defaultCaption = null,
            int lcid = -1,
            //used in tst test to provide multiple localization test
            int dispLocalizeConsts = -1,
            bool showPropTypeNameIfNotFound = true)
        {
            // Blank names and null types skip all lookups and return defaultCaption, which may be
            // null.
            if (string.IsNullOrWhiteSpace(propertyName) || containerType == null)
                return defaultCaption;

            // -1 means the current user's culture. The LCID only selects the cache entry;
            // GetLocalizedPropertyCaption is not given it.
            if (lcid == -1) lcid = CurrentUserCultureInfo.LCID;
            // -1 means the current display mode. Mode 0 is the only mode that uses the cache, and
            // ShowKey forces mode 1.
            if (dispLocalizeConsts == -1) dispLocalizeConsts = DisplayLocalizationConst();
            var cacheKey = (containerType, propertyName, lcid, showPropTypeNameIfNotFound);
            string captionValue;
            // The cache is only read and written when dispLocalizeConsts is 0. Any other mode
            // recomputes the caption without storing it.
            if (dispLocalizeConsts == 0 && _propCaptions.TryGetValue(cacheKey, out captionValue))
                return captionValue;

            // A null caption coming back here (possible when defaultCaption is null on a lookup
            // path) is still stored for the key.
            captionValue = GetLocalizedPropertyCaption(containerType, propertyName, showPropTypeNameIfNotFound, defaultCaption);
            if (dispLocalizeConsts == 0)
                _propCaptions.TryAdd(cacheKey, captionValue);
            return captionValue;
        }


        /// <summary>
        /// Same as the overload below, with the short caption thrown away and no calculated caption
        /// for the last segment.
        /// </summary>
        public static string? GetPropertyCaption(PropertyPathInfo propertyPathInfo, bool includeRootEntityName = false, int lcid = -1, int dispLocalizeConsts = -1)
        {
            return GetPropertyCaption(propertyPathInfo, out _, includeRootEntityName: includeRootEntityName, lcid: lcid, dispLocalizeConsts: dispLocalizeConsts);
        }

        /// <summary>
        /// Return caption for propertyPathInfo
        /// </summary>
        /// <param name="propertyPathInfo"></param>
        /// <returns></returns>
        public static string? GetPropertyCaption(PropertyPathInfo propertyPathInfo, out string shortCaption, bool includeRootEntityName = false,
            int a = 1, string? calculatedPropertyCaption = null, int lcid = -1, int dispLocalizeConsts = -1)
        {
            // Builds "A->B->C" from the caption of each path segment, optionally preceded by the
            // root entity's caption, and returns it. shortCaption receives a shorter form.
            // Example: Order with "Customer.Address.City" and includeRootEntityName gives
            // "Order->Customer->Address->City", and the short form is the template filled with
            // Address and City.
            _ = propertyPathInfo ?? throw new ArgumentNullException("propertyPathInfo");
            var containerType = propertyPathInfo.RootEntityType;
            // UDF fields are captioned from their UDF definition: the code in AdditionalValue is
            // matched ordinally against the definitions of the component type. The code itself is
            // used when no definition matches, and both outputs get the same value.
            if (MappingConvention.IsUDF(containerType) && !string.IsNullOrEmpty(propertyPathInfo.AdditionalValue)
                && (propertyPathInfo.PropertyRealEntityType == containerType || propertyPathInfo.PropertyRealEntityType.Name == _LBL_UDFDictionary))
            {
                IUDFManager mgr = UDFManagerBase.Instance;
                // Precondition: the UDF type's base class must be generic with the component type
                // as its first argument, or this indexing throws.
                Type componentType = containerType.BaseType.GetGenericArguments()[0];
                var udfDef = mgr.GetDefsBase(componentType).FirstOrDefault(t => String.Equals(t.UDFTpBase.Code, propertyPathInfo.AdditionalValue, StringComparison.Ordinal));
                shortCaption = udfDef?.UDFTpBase?.Caption ?? propertyPathInfo.AdditionalValue;
                return shortCaption;
            }
            // Every segment except the last goes through the loop and moves the container to that
            // segment's type. A one-segment path skips the loop entirely.
            string[] propPath = propertyPathInfo.PropertyPathFromRoot.Split(PropertyPathInfo.PROP_SEPARATOR_SPLIT);
            var captionParts = new List<string>();
            foreach (var item in propPath.Take(propPath.Length - 1))
            {
                var propInfo = containerType.GetProperty(item);
                Type propType;
                // A property missing from a type mapped with joined subclasses is looked up on the
                // subclass that declares it. GetPropertyOrRaise throws if it is still not found.
                if (propInfo == null && MappingConvention.HasJoinedSubclasses(containerType))
                {
                    containerType = MappingConvention.GetJoinedSubclassTypeForProperty(containerType, item, null);
                    propType = containerType.GetPropertyOrRaise(item).PropertyType;
                }
                else propType = propInfo?.PropertyType;
                // A UDF value typed as object takes its type from the path's UdfRefEntityType.
                // This segment adds no caption part, but the container still moves on to that
                // type.
                if (MappingConvention.IsUDF(containerType) && propType == typeof(object) && propertyPathInfo.UdfRefEntityType != null)
                {
                    propType = propertyPathInfo.UdfRefEntityType;

                }
                else
                {
                    // Collection segments continue on the item type, so the next segment is
                    // resolved on the element.
                    var typeIsItems = MappingConvention.IsCollectionAndItemsType(propType);
                    if (typeIsItems.Item1)
                        propType = typeIsItems.Item2;

                    // An extender's Master segment adds no caption part, but it still advances the
                    // container.
                    if (!(MappingConvention.IsExtender(containerType) && item == "Master"))
                        captionParts.Add(GetLocalizedPropertyCaptionIncludeExtenderInfo(containerType, propType, item, lcid, dispLocalizeConsts));
                }
                containerType = propType;
            }

            // The last segment uses calculatedPropertyCaption when one is given. Otherwise its
            // caption comes from the final container with the default lcid and mode, because the
            // caller's lcid and dispLocalizeConsts are not passed here.
            captionParts.Add(calculatedPropertyCaption ?? GetPropertyCaption(containerType, propPath.Last(), null, showPropTypeNameIfNotFound: true));

            
            // CommentsGrid hard code
            var isComment = propertyPathInfo.RootEntityType.Name == "EntityComment";
            // EntityComment roots never get the root caption, and when there are several parts the
            // last one is dropped. Example: parts [Author, Name] become "Author".
            if (!isComment) 
            {
                if (includeRootEntityName)
                {
                    // For a UDF root with a code, the code is the root part; otherwise the root
                    // entity's caption is.
                    captionParts.Insert(0, MappingConvention.IsUDF(propertyPathInfo.RootEntityType) && !string.IsNullOrEmpty(propertyPathInfo.AdditionalValue)
                    ? propertyPathInfo.AdditionalValue
                    : GetEntityCaption(propertyPathInfo.RootEntityType));
                }
            }

            else if (captionParts.Count > 1)
                captionParts.RemoveAt(captionParts.Count - 1);

            string longCaption = string.Join("->", captionParts);
            shortCaption = includeRootEntityName && captionParts.Count > 1 && !MappingConvention.IsComponent(propertyPathInfo.PropertyEntityType)
                ? string.Format(CultureInfo.InvariantCulture, PropertyCaptionTemplate, captionParts[captionParts.Count - 2], captionParts.Last())
                : captionParts.Last();

            return longCaption;
        }

        #endregion GetPropertyCaption

        #region GetEntityCaptions     
        /// <summary>
        /// Maps each registered class's Guid (Item1 of the registry value) to its caption in the
        /// current culture. ToDictionary throws if two types share a Guid.
        /// </summary>
        public static IDictionary<Guid, string> GetEntityCaptions()
        {
            return ClassesByIdRegistry.IdByType.ToDictionary(kvp => kvp.Value.Item1, kvp => GetEntityCaption(kvp.Key));
        }
        #endregion

        #region GetTableNameCaption

        /// <summary>
        /// Walks from type through its base classes, stopping before object, and passes each type
        /// with its own non-inherited DisplayResourceAttribute to getName. It returns the first
        /// non-empty name, or else the last value getName produced. An interface has no base type,
        /// so it gets a single call.
        /// </summary>
        static string? GetLocalizedNameFromBase(Type type, Func<Type?, DisplayResourceAttribute?, string?> getName)
        {
            string? entityDisplayName;
            var objType = typeof(object);
            do
            {
                var attr = type.GetCustomAttribute<DisplayResourceAttribute>(false);
                entityDisplayName = getName(type, attr);
                if (!string.IsNullOrEmpty(entityDisplayName))
                    return entityDisplayName;
                type = type.BaseType;
            } while (type != null && type != objType);

            return entityDisplayName;
        }

        /// <summary>
        /// Gets entity caption specified in DisplayNameAttribute
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static string? GetEntityCaption(Type entityType)
        {
            // Uses the current user's culture. A null type gives an empty string.
            return GetEntityCaptionForCult(entityType, CurrentUserCultureInfo);
        }
        public static string GetEntityCaptionForCult(Type entityType, CultureInfo culture)
        {
            if (entityType == null)
                return "";

            // A DisplayEntityNameAttribute takes priority over resource lookup. The attribute
            // lookup is memoized per type.
            var displayEntityName = _getDisplayEntityNameAttribute(entityType);
            if (displayEntityName != null)
                return displayEntityName.GetEntityDisplayNameForCult(culture);

            // Here the lambda uses t.Name, so each base class is asked for its own name. A null
            // culture uses the attribute's culture-less lookup.
            string? name = GetLocalizedNameFromBase(entityType, (t, attr) => culture == null ? attr?.GetDisplayName(t.Name) : attr?.GetDisplayNameForCult(t.Name, culture));
            // When nothing is found, the fallback is built with the type's short Name, and in
            // testing mode it is recorded with the full name and culture.
            return name.IsNotNullOrEmptyString() ? name : AddDefaultPrefix(entityType.Name, entityType, ("entityType", entityType.FullName), ("culture", culture?.Name));

        }
        /// <summary>
        /// Memoized globally per type. With inherit false, an attribute on a base entity is not
        /// picked up here; the resource walk above covers base classes.
        /// </summary>
        private static readonly Func<Type, DisplayEntityNameAttribute?> _getDisplayEntityNameAttribute = CacheHelper.MemoizeGlobal((Type entityType) => entityType.GetCustomAttribute<DisplayEntityNameAttribute>(false), "LocalizationHelper#_getDisplayEntityNameAttribute");

        #endregion GetTableNameCaption

        #region GetActionCaption

        /// <summary>
        /// Returns null when the method has no DisplayEntityNameAttribute. inherit true lets the
        /// attribute come from an overridden base declaration.
        /// </summary>
        public static string GetActionCaption(MethodInfo method, CultureInfo culture)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            return method.GetCustomAttribute<DisplayEntityNameAttribute>(true)?.GetEntityDisplayNameForCult(culture);
        }

        /// <summary>
        /// Same as above, but the caption comes from the attribute's culture-less accessor.
        /// </summary>
        public static string? GetActionCaption(MethodInfo method)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            return method.GetCustomAttribute<DisplayEntityNameAttribute>(true)?.GetEntityDisplayName();
        }

        /// <summary>
        /// Matches the first public instance method whose name equals methodName ignoring case,
        /// excluding special-name methods such as property accessors. It returns an empty string
        /// when no method matches and null when the method has no attribute.
        /// </summary>
        public static string? GetActionCaption(Type controller, string methodName)
        {
            if (controller == null)
                throw new ArgumentNullException("controller");

            if (String.IsNullOrEmpty(methodName))
                throw new ArgumentNullException("methodName");

            var method = Array.Find(controller.GetMethods(BindingFlags.Public | BindingFlags.Instance),
                t => String.Equals(t.Name, methodName, StringComparison.OrdinalIgnoreCase) && // method.Name equals to methodName
                !t.IsSpecialName // method is not property
            );

            if (method == null)
                return string.Empty;

            return method.GetCustomAttribute<DisplayEntityNameAttribute>(true)?.GetEntityDisplayName();

        }
        #endregion GetActionCaption

        #region GetEnumCaption

        /// <summary>
        /// Returns null when the enum has no member named enumStr (GetMember matches
        /// case-sensitively) or when the member has no DisplayAttribute. It throws for a null or
        /// non-enum type.
        /// </summary>
        public static DisplayAttribute? GetEnumElementDisplayAttribute(string enumStr, Type enumType)
        {
            if (enumType == null)
                throw new ArgumentNullException("enumType");

            if (!enumType.IsEnum)
                throw new ArgumentException("enumType must be Enum", "enumType");

            var member = enumType.GetMember(enumStr).FirstOrDefault();
            if (member == null)
                return null;

            return member.GetCustomAttribute<DisplayAttribute>(false);
        }

        /// <summary>
        /// With no DisplayAttribute, the call below only records the fallback in testing mode, and
        /// the method returns null. A null enumType throws in GetEnumElementDisplayAttribute before
        /// that.
        /// </summary>
        public static string? GetEnumElementCaptionForCult(string enumStr, Type? enumType, CultureInfo culture)
        {
            var displayAttribute = GetEnumElementDisplayAttribute(enumStr, enumType);
            if (displayAttribute == null)
                AddDefaultPrefix(enumStr, enumType, ("enumStr", enumStr), ("enumType", enumType?.FullName), ("culture", culture?.Name));

            // When the attribute names a resource type, the value is read for the requested
            // culture through the "<FullName>.srt" resource set rather than through
            // DisplayAttribute.GetName, which does not take a culture.
            if (displayAttribute?.ResourceType != null && displayAttribute.Name != null)
                return GetResourceValue(displayAttribute.ResourceType, displayAttribute.Name, culture);

            return displayAttribute?.GetName();
        }

        /// <summary>
        /// Unlike the culture overload, a member without DisplayAttribute gets a "lbl:" fallback
        /// instead of null.
        /// </summary>
        public static string? GetEnumElementCaption(string enumStr, Type? enumType)
        {
            var displayAttribute = GetEnumElementDisplayAttribute(enumStr, enumType);
            if (displayAttribute == null)
                return AddDefaultPrefix(enumStr, enumType, ("enumStr", enumStr), ("enumType", enumType?.FullName));
            return displayAttribute.GetName();
        }

        public static string? GetEnumElementCaption<TEnum>(string enumStr)
            where TEnum : struct, Enum
        {
            return GetEnumElementCaption(enumStr, typeof(TEnum));
        }

        public static string? GetEnumElementCaption<TEnum>(TEnum enumVal)
            where TEnum : struct, Enum
        {
            return GetEnumElementCaption(enumVal.ToStringEnum(), typeof(TEnum));
        }

        /// <summary>
        /// Throws ArgumentException for null or non-enum values. A combined flags value prints as
        /// "A, B", which matches no member and so falls back to "lbl:A, B".
        /// </summary>
        public static string GetEnumElementCaption(object enumerationValue)
        {
            Type? type = enumerationValue?.GetType();
            if (type == null || !type.IsEnum)
                throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");

            string val = enumerationValue.ToString();
            //Tries to find a DescriptionAttribute for a potential friendly name
            //for the enum
            var memberInfo = type.GetMember(enumerationValue.ToString()).FirstOrDefault();
            if (memberInfo != null)
            {
                var displayAttribute = memberInfo.GetCustomAttribute<DisplayAttribute>(false);
                if (displayAttribute != null)
                    return displayAttribute.GetName();
            }

            return AddDefaultPrefix(val, type, ("enumerationValue", val), ("type", type.FullName));
        }

        /// <summary>
        /// Memoized per (type, LCID). The LCID is ignored in the body, but it keeps a separate
        /// cache entry for each culture. Keys are the underlying numeric values as text, so a
        /// member with value 2 is keyed "2". ITypeAsEnum types supply their own pairs.
        /// </summary>
        private static readonly Func<Type, int, IReadOnlyDictionary<string, string>> _getEnumCaptionsImpl = CacheHelper.MemoizeGlobal(
            (Type enumType, int _) =>
            {
                var isTypeAsEnum = enumType.IsImplementInterface(typeof(ITypeAsEnum));
                if (!enumType.IsEnum && !isTypeAsEnum)
                    throw new ArgumentException("enumType must be Enum", "enumType");
                if (isTypeAsEnum)
                    return TypeAsEnumHelper.GetKeyValuePairs(enumType);

                var values = enumType.GetAvailableEnumValues();
                var resultType = enumType.GetEnumUnderlyingType();
                var result = new Dictionary<string, string>(values.Count);
                foreach (var value in values)
                    result.Add(Convert.ChangeType(value, resultType).ToString(), GetEnumElementCaption(value.ToString(), value.GetType()));

                return result;
            }, "LocalizationHelper#_getEnumCaptionsImpl");

        public static IReadOnlyDictionary<string, string> GetEnumCaptions(Type enumType)
        {
            if (enumType == null)
                throw new ArgumentNullException("enumType");

            // The current user's LCID selects the cached dictionary for that culture.
            return _getEnumCaptionsImpl(enumType, CurrentUserCultureInfo.LCID);
        }

        /// <summary>
        /// Keys are member names, not numbers. An array holding the same value twice throws on the
        /// second Add. Captions are not cached here.
        /// </summary>
        public static IReadOnlyDictionary<string, string> GetEnumCaptions(Array enumValues)
        {
            if (enumValues == null)
                throw new ArgumentNullException("enumValues");

            var result = new Dictionary<string, string>(enumValues.Length);
            foreach (var value in enumValues)
            {
                var valStr = value.ToString();
                result.Add(valStr, GetEnumElementCaption(valStr, value.GetType()));
            }

            return result;
        }

        /// <summary>
        /// Same as the array overload, keyed by name, but taken from the values
        /// GetAvailableEnumValues returns for the type.
        /// </summary>
        public static Dictionary<string, string> GetEnumStringValsCaptions(Type enumType)
        {
            if (enumType == null)
                throw new ArgumentNullException("enumType");
            if (!enumType.IsEnum)
                throw new ArgumentException("enumType must be Enum", "enumType");

            var result = new Dictionary<string, string>();
            foreach (var value in enumType.GetAvailableEnumValues())
                result.Add(value.ToString(), GetEnumElementCaption(value.ToString(), value.GetType()));

            return result;
        }

        #endregion GetEnumCaption

        #region GetColumnTitle

        /// <summary>
        /// Return caption for columnInfo
        /// </summary>
        /// <returns></returns>
        public static string GetColumnCaption(Type baseType, PropertyPathInfo propertyPathInfo,
            AggregateFunction aggregate = AggregateFunction.Count, string? caption = null)
        {
            // A non-empty caption is returned as it is, without resolving the path. Only an empty
            // one goes through the full overload.
            if (string.IsNullOrEmpty(caption))
            {
                string? captionToDummy;
                return GetColumnCaption(baseType, propertyPathInfo, out captionToDummy,
                    aggregate, caption);
            }

            return caption;
        }

        /// <summary>
        /// Returns caption for columnInfo
        /// </summary>
        /// <param name="shortTitle">To be used outside again</param>
        /// <returns></returns>
        public static string GetColumnCaption(Type? baseType, PropertyPathInfo? propertyPathInfo,
            out string shortTitle, AggregateFunction aggregate = AggregateFunction.Count, string? caption = null)
        {
            // Produces the long title and, through shortTitle, a short one. Both get the same
            // root-property and aggregate suffixes unless an explicit caption was given.
            if (propertyPathInfo is null)
                throw new ArgumentNullException("propertyPathInfo");

            string columnTitle;
            // The root name is included when the path leaves its root entity or when the grid's
            // base type differs from the root. Example: a base of Order with a path rooted at
            // Customer includes "Customer".
            bool includeRoot = propertyPathInfo.RootEntityType != propertyPathInfo.PropertyEntityType || baseType != propertyPathInfo.RootEntityType;
            // A caption passed in replaces only the last segment's caption; the segments before it
            // are still resolved.
            columnTitle = GetPropertyCaption(propertyPathInfo, out shortTitle, includeRootEntityName: includeRoot, calculatedPropertyCaption: caption)!;

            string rootProperty = string.Empty, aggregateTitle = string.Empty;
            // UDF roots never get the root-property or aggregate suffixes.
            if (!MappingConvention.IsUDF(propertyPathInfo.RootEntityType))
            {
                // Detail paths, and foreign roots that carry an AdditionalValue, get an aggregate
                // suffix such as " (Sum caption)". Only the foreign-root case also gets " | "
                // followed by the caption of the AdditionalValue property.
                if (propertyPathInfo.IsFromDetail
                    || ((propertyPathInfo.RootEntityType != baseType) && !String.IsNullOrWhiteSpace(propertyPathInfo.AdditionalValue)))
                {
                    if ((propertyPathInfo.RootEntityType != baseType) && !String.IsNullOrWhiteSpace(propertyPathInfo.AdditionalValue))
                    {
                        rootProperty = " | " + GetPropertyCaption(propertyPathInfo.RootEntityType, propertyPathInfo.AdditionalValue, null, showPropTypeNameIfNotFound: true);
                    }

                    aggregateTitle = " (" + GetEnumElementCaption<AggregateFunction>(aggregate.ToStringEnum()) + ")";
                }
            }

            // An explicit caption becomes the short title on its own, with newlines turned into
            // <br> for HTML, while the long title still gets the suffixes.
            if (!string.IsNullOrEmpty(caption))
                shortTitle = caption.Replace("\n", "<br>");
            else
                shortTitle = shortTitle + rootProperty + aggregateTitle;
            return columnTitle + rootProperty + aggregateTitle;
        }

        #endregion GetColumnTitle

        #region GetSimplePropertyValue

        /// <summary>
        /// Gets simple sub property value
        /// </summary>
        /// <param name="propertyPathInfo"></param>
        /// <param name="type"></param>
        /// <param name="entityValue"></param>
        /// <returns></returns>
        public static object? GetSimpleSubPropertyValue(PropertyPathInfo propertyPathInfo, Type? type, object? entityValue)
        {
            // Follows the path through property values starting at entityValue, using declared
            // property types. "Entity" segments and names not found on the current type are
            // skipped without changing the value or type. The walk stops early at a null value,
            // and a lazy-loading failure (NHibernate.LazyInitializationException) gives null.
            // Example: "Customer.Name" returns the name, or null when Customer is null.
            if (propertyPathInfo is null)
                throw new ArgumentNullException("propertyPathInfo");

            if (type == null)
                throw new ArgumentNullException("type");

            string[] propPath = propertyPathInfo.PropertyPathFromRoot.Split(PropertyPathInfo.PROP_SEPARATOR_SPLIT);
            object? currentObjValue = entityValue;
            Type? currentType = type;
            foreach (var item in propPath)
            {
                if (currentObjValue == null)
                    break;
                if (item == "Entity") continue;
                var prop = currentType.GetProperty(item);
                if (prop == null) continue;
                try
                {
                    currentObjValue = prop.GetValue(currentObjValue);
                }
                catch (TargetInvocationException tie) when (tie.InnerException is NHibernate.LazyInitializationException)
                {
                    currentObjValue = null;
                }
                // The declared type is used rather than the runtime type, so a property that
                // exists only on a runtime subclass is skipped at the next step.
                currentType = prop.PropertyType;
            }
            return currentObjValue;
        }

        #endregion GetSimplePropertyValue

        #region GetSRStrings

        /// <summary>
        /// Reads every public property of sr_Type as a static value (GetValue(null)). An empty
        /// prefix includes them all; otherwise the name must start with the prefix, ignoring case,
        /// under DefaultThreadCurrentUICulture. A null type gives an empty dictionary.
        /// </summary>
        public static IReadOnlyDictionary<string, string> GetSRStringsDic(Type? sr_Type, string groupPrefix)
        {
            if (sr_Type == null)
                return ImmutableDictionary<string, string>.Empty;

            var result = new Dictionary<string, string>();
            foreach (var propInfo in sr_Type.GetProperties())
            {
                if (String.IsNullOrEmpty(groupPrefix) || propInfo.Name.StartsWith(groupPrefix, true, CultureInfo.DefaultThreadCurrentUICulture))
                    result.Add(propInfo.Name, propInfo.GetValue(null).ToString());
            }
            return result;
        }

        #endregion GetSRStrings

        /// <summary>
        /// ShowKey forces mode 1. Otherwise the mode set for the current usage is used.
        /// </summary>
        public static int DisplayLocalizationConst() => ShowKey ? 1 : PerUsageOperationCache.DisplayLocalizationConst;

        #region CalculatedLocalizedString
        /// <summary>
        /// A linked list of localizable segments. Each one is either a format template named by an
        /// SR type and key, or, when there is no key, a plain concatenation of parameters. Each
        /// link is joined to the next by SeparatorBeforeNextString. Public setters and a
        /// parameterless constructor allow XmlSerializer round-trips.
        /// </summary>
        [Serializable]
        public class CalculatedLocalizedString
        {
            #region public properties
            public string? SR_Key { get; set; }
            public string? SR_TypeName { get; set; }
            public List<CalculatedLocalizedParam>? LocalizationParams { get; set; }
            /// <summary>
            /// Inserted only between this segment's text and the next one's, and ignored when there
            /// is no next segment.
            /// </summary>
            public string SeparatorBeforeNextString { get; set; } = string.Empty;
            public CalculatedLocalizedString AddSeparatorBeforeNextString(string sep)
            {
                SeparatorBeforeNextString = sep;
                return this;
            }
            public CalculatedLocalizedString? NextCalculatedLocalizedString { get; set; }
            #endregion public properties

            #region public methods
            /// <summary>
            /// Resolves a key by reading the static property of the same name on the named type. It
            /// returns the key itself when the type name is empty, the type cannot be loaded, or
            /// the property does not exist; a null property value also gives the key.
            /// </summary>
            private static string? GetSRString(string? typeSRName, string? keySR)
            {
                var result = keySR;
                if (string.IsNullOrEmpty(typeSRName))
                    return result;

                var type = Type.GetType(typeSRName!);
                if (type == null)
                    return result;

                var propInfo = type.GetProperty(keySR!);
                if (propInfo != null)
                    result = (propInfo.GetValue(null) ?? keySR).ToString();

                return result;
            }



            /// <summary>
            /// Returns localized-string AGREGATED without CalculatedLocalizedParam.LocalizationParams - plain string or composite string.
            /// </summary>
            /// <returns></returns>
            public string Localize()
            {
                LocalizationParams = LocalizationParams ?? new List<CalculatedLocalizedParam>();
                // With no SR type, SR_Key is the format text itself, as with ", just {0}." in
                // Test.
                var format = GetSRString(SR_TypeName, SR_Key);
                string result;
                try
                {
                    // With no key, the parameters' captions are joined with nothing between them.
                    if (format == null) result = string.Concat(LocalizationParams.Select(lp => lp.Localize()));
                    else
                    {
                        // Named placeholders are replaced as plain text first. The unnamed
                        // parameters then fill {0}, {1}… in list order. Example: format "{0} of
                        // {1}" with unnamed params A and B gives "A of B".
                        foreach (var param in LocalizationParams.Where(lp => !string.IsNullOrEmpty(lp.NamedPlaceholder)))
                        {
                            format = format!.Replace(param.NamedPlaceholder, param.Localize());
                        }
                        var args = LocalizationParams.Where(lp => string.IsNullOrEmpty(lp.NamedPlaceholder)).Select(lp => lp.Localize()).ToArray();
                        result = string.Format(Cult.Inv(), format, args);
                    }
                }
                catch
                {
                    // A bad format or too few arguments falls back to the template with any named
                    // placeholders already substituted, so one broken segment does not stop the
                    // chain.
                    result = format ?? "";
                }

                if (NextCalculatedLocalizedString != null)
                {
                    // Recursion localizes the rest of the chain.
                    return result + SeparatorBeforeNextString + NextCalculatedLocalizedString.Localize();
                }

                return result;
            }

            /// <summary>
            /// Input counts as serialized only when its first non-whitespace character is '&lt;'.
            /// Any other text, and any failure while deserializing or localizing, returns the input
            /// unchanged. Example: "Error &lt;x&gt;" is returned as is.
            /// </summary>
            public static string? TryLocalize(string? calculatedLocalizedString)
            {
                try
                {
                    if (string.IsNullOrEmpty(calculatedLocalizedString))
                        return calculatedLocalizedString;
                    var prefixIndex = calculatedLocalizedString!.IndexOf('<');
                    if (prefixIndex == -1)
                        return calculatedLocalizedString;
                    if (!string.IsNullOrEmpty(calculatedLocalizedString.Substring(0, prefixIndex).Trim()))
                        return calculatedLocalizedString;
                    return Deserialize(calculatedLocalizedString).Localize();
                }
                catch
                {
                    return calculatedLocalizedString;
                }
            }

            public string Serialize()
            {
                // A new XmlSerializer is built on each call. The output is the UTF-16 text that
                // StringWriter collects.
                XmlSerializer serializer = new XmlSerializer(typeof(CalculatedLocalizedString));
                StringWriter textWriter = new StringWriter(new StringBuilder());
                serializer.Serialize(textWriter, this);
                string result = textWriter.GetStringBuilder()!.ToString();
                textWriter.Close();
                return result;
            }

            public static CalculatedLocalizedString Deserialize(string serializedStr)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CalculatedLocalizedString));
                // Throws on malformed XML or a root element of another type; TryLocalize and
                // DeserializeOrEncapsulate catch this.
                using (XmlReader xmlReader = XmlReader.Create(new StringReader(serializedStr)))
                {
                    return (CalculatedLocalizedString)serializer.Deserialize(xmlReader)!;
                }
            }

            /// <summary>
            /// Text that is not a serialized instance is wrapped as a key with no SR type, so
            /// Localize gives back the text. Null input also lands here, because StringReader
            /// rejects null, and it localizes to an empty string.
            /// </summary>
            public static CalculatedLocalizedString? DeserializeOrEncapsulate(string? str)
            {
                try
                {
                    return Deserialize(str!);
                }
                catch (Exception)
                {
                    return new CalculatedLocalizedString(null, str!);
                }
            }
            #endregion public methods

            #region ctors
            /// <summary>
            /// Each list is [key, param…], with the parameters stored as simple strings. Each
            /// further list becomes the next linked segment with the same SR type and an empty
            /// separator. Example: (T, ["K","a"], ["L"]) gives K with param a, followed by L. An
            /// empty first list leaves the key null.
            /// </summary>
            public CalculatedLocalizedString(Type? sr_Type, params IReadOnlyList<string>[] locLists)
            {
                if (locLists == null)
                    throw new ArgumentNullException("locLists");

                SR_TypeName = sr_Type?.GetAssemblyQualifiedNameWithoutVersion();
                if (locLists.Length == 0)
                    return;

                var first = locLists[0];
                if (first.Count > 0)
                {
                    SR_Key = first[0];
                    LocalizationParams = first.Skip(1).Select(s => new CalculatedLocalizedParam(s)).ToList();
                }
                var otherLocLists = locLists.Skip(1).ToArray();
                if (otherLocLists.Length != 0)
                {
                    NextCalculatedLocalizedString = new CalculatedLocalizedString(sr_Type, otherLocLists);
                }
            }

            /// <summary>
            /// Key only, with no parameters; Localize treats the missing list as empty.
            /// </summary>
            public CalculatedLocalizedString(Type? sr_Type, string sr_KeyName)
            {
                SR_Key = sr_KeyName;
                SR_TypeName = sr_Type?.GetAssemblyQualifiedNameWithoutVersion();
            }

            /// <summary>
            /// Merges the key and the parameters into one list for the list-based constructor.
            /// </summary>
            public CalculatedLocalizedString(Type? sr_Type, string sr_KeyName, params string[] locParams)
                : this(sr_Type, new List<string>(new[] { sr_KeyName }.Concat(locParams)))
            {

            }

            /// <summary>
            /// Needed by XmlSerializer, which builds instances through a parameterless constructor
            /// before setting properties.
            /// </summary>
            public CalculatedLocalizedString()
            {
            }
            #endregion ctors

            #region methods to create in place

            /// <summary>
            /// The Add* methods change this instance and return it, so calls can be chained.
            /// Parameters keep their order, which is the order of the unnamed format arguments.
            /// </summary>
            public CalculatedLocalizedString AddSimpleStringParam(string param)
            {
                LocalizationParams = LocalizationParams ?? new List<CalculatedLocalizedParam>();
                LocalizationParams.Add(new CalculatedLocalizedParam(param));
                return this;
            }

            public CalculatedLocalizedString AddSRStringParam(Type? srType, string? srKey)
            {
                LocalizationParams = LocalizationParams ?? new List<CalculatedLocalizedParam>();
                LocalizationParams.Add(new CalculatedLocalizedParam(srKey, srType));
                return this;
            }

            /// <summary>
            /// Stores the path as text together with the flag. The caption is resolved only when
            /// Localize runs, in whatever culture is current then.
            /// </summary>
            public CalculatedLocalizedString AddPropertyCaptionParam(Type? propertyType, string? propertyName, bool includeRootEntity = false)
            {
                LocalizationParams = LocalizationParams ?? new List<CalculatedLocalizedParam>();
                LocalizationParams.Add(new CalculatedLocalizedParam(includeRootEntity, new PropertyPathInfo(propertyType, propertyName)));
                return this;
            }

            /// <summary>
            /// Stores the type by its registry id, and Localize maps it back through
            /// ClassesByIdRegistry.GetTypeById.
            /// </summary>
            public CalculatedLocalizedString AddTypeCaptionParam(Type? type)
            {
                LocalizationParams = LocalizationParams ?? new List<CalculatedLocalizedParam>();
                LocalizationParams.Add(new CalculatedLocalizedParam(type));
                return this;
            }

            public CalculatedLocalizedString AddEnumCaptionParam(Type? enumType, string enumStr)
            {
                LocalizationParams = LocalizationParams ?? new List<CalculatedLocalizedParam>();
                LocalizationParams.Add(new CalculatedLocalizedParam(enumType, enumStr));
                return this;
            }

            /// <summary>
            /// Replaces any existing next segment rather than appending at the end of the chain.
            /// </summary>
            public CalculatedLocalizedString AddNextString(CalculatedLocalizedString str)
            {
                NextCalculatedLocalizedString = str;
                return this;
            }
            #endregion

            #region Test

            /// <summary>
            /// Self-check: the same message is built once by object initializer and once through
            /// the fluent builders. It throws BLException if the text differs before and after an
            /// XML round-trip, or between the two builds.
            /// </summary>
            public static void Test()
            {
                const string techSrFullName = "MiroLin.Tech.BL.SR, Core.Tech.BL, Version=4.0.100.1, Culture=neutral, PublicKeyToken=null";
                const string techUserRoleFullName = "MiroLin.Tech.BL.Users.UserRole, Core.Tech.BL, Version=4.0.100.1, Culture=neutral, PublicKeyToken=null";
                const string techSrName = "MiroLin.Tech.BL.SR, Core.Tech.BL";
                const string techUserRoleName = "MiroLin.Tech.BL.Users.UserRole, Core.Tech.BL";

                var initialized = new CalculatedLocalizedString()
                {
                    SR_Key = "FileHelperMsg_WrongConverter",
                    SR_TypeName = techSrFullName,
                    LocalizationParams = new List<CalculatedLocalizedParam>()
                     {
                         new CalculatedLocalizedParam(false, new PropertyPathInfo(Type.GetType(techUserRoleFullName), "Code")),
                         new CalculatedLocalizedParam(Type.GetType(techUserRoleFullName)),
                         new CalculatedLocalizedParam("SomeTestType")
                     },
                    NextCalculatedLocalizedString = new CalculatedLocalizedString()
                    {
                        SR_Key = ", just {0}.",
                        LocalizationParams = new List<CalculatedLocalizedParam>()
                    {
                        new CalculatedLocalizedParam("test")
                    },
                        NextCalculatedLocalizedString = new CalculatedLocalizedString()
                        {
                            SR_Key = " OK."
                        }
                    }
                };

                var resultStr1 = initialized.Localize();
                var resultStr2 = Deserialize(initialized.Serialize()).Localize();

                // Checks that serializing and then deserializing keeps the localized output the
                // same.
                if (resultStr1 != resultStr2)
                    throw new BLException();

                var resultStr3 = Deserialize(
                        new CalculatedLocalizedString(Type.GetType(techSrName), "FileHelperMsg_WrongConverter")
                            .AddPropertyCaptionParam(Type.GetType(techUserRoleName), "Code")
                            .AddTypeCaptionParam(Type.GetType(techUserRoleName))
                            .AddSimpleStringParam("SomeTestType")
                            .AddSeparatorBeforeNextString(", ")
                            .AddNextString(new CalculatedLocalizedString(null, "just {0}.", new[] { "test" })
                                .AddSeparatorBeforeNextString(" ")
                                .AddNextString(new CalculatedLocalizedString(null, "OK.")))
                            .Serialize())
                        .Localize();

                // Checks that the fluent build with separators matches the hand-built chain, whose
                // separators live inside its keys.
                if (resultStr2 != resultStr3)
                    throw new BLException();

                //-----------------------------

                const string gsSrName = "BRADEREX.GeneralSetup.BL.SR, GeneralSetup.BL";
                const string bnkStatementTypeName = "BRADEREX.GeneralSetup.BL.BnkStatementType, GeneralSetup.BL";
                const string bnkFileStatementEntryName = "BRADEREX.GeneralSetup.BL.Data.BnkFileStatementEntry, GeneralSetup.BL";
                const string trxDirectionName = "BRADEREX.GeneralSetup.BL.TrxDirection, GeneralSetup.BL";
                Type filterOperatorEnum = typeof(FilterOperator);
                // Uses every parameter kind, including a property caption with the root and a
                // template-less last segment, and checks the round-trip again.
                var testStr = new CalculatedLocalizedString(Type.GetType(gsSrName), "SetupEntityWithPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue")
                    .AddTypeCaptionParam(Type.GetType(bnkStatementTypeName))
                    .AddPropertyCaptionParam(Type.GetType(bnkStatementTypeName), "Code")
                    .AddSimpleStringParam("Code_value")
                    .AddPropertyCaptionParam(Type.GetType(bnkStatementTypeName), "Direction")
                    .AddEnumCaptionParam(filterOperatorEnum, FilterOperator.Contains.ToStringEnum())
                    .AddPropertyCaptionParam(Type.GetType(bnkFileStatementEntryName), "CreditIndicator", true)
                    .AddSimpleStringParam(true.ToString())
                    .AddSeparatorBeforeNextString(". ")
                    .AddNextString(new CalculatedLocalizedString(null, "This is enum value got by ClassId: {0}")
                        .AddEnumCaptionParam(Type.GetType(trxDirectionName), "Debit")
                        .AddSeparatorBeforeNextString(". ")
                        .AddNextString(new CalculatedLocalizedString()
                            .AddSimpleStringParam("This is example of template-less parameters concatinated string => ")
                            .AddPropertyCaptionParam(typeof(FilterParameter), nameof(FilterParameter.Operator))
                            .AddSimpleStringParam(": ")
                            .AddEnumCaptionParam(filterOperatorEnum, FilterOperator.Contains.ToStringEnum())
                        ));

                var testStr1 = testStr.Localize();
                var testStr2 = Deserialize(testStr.Serialize()).Localize();

                if (testStr1 != testStr2)
                    throw new BLException();
            }

            #endregion

            #region Inner Class
            /// <summary>
            /// One format argument. Operation decides how the strings in OperationParams are read,
            /// and keeping only strings lets the argument serialize to XML.
            /// </summary>
            public class CalculatedLocalizedParam
            {
                #region public properties
                public enum CalculatedLocalizedParamOperation
                {
                    /// <summary>
                    /// OperationParams holds the text; all items are concatenated.
                    /// </summary>
                    SimpleString,
                    /// <summary>
                    /// OperationParams holds [SR type name, key], in the argument order GetSRString
                    /// expects.
                    /// </summary>
                    SRString,
                    /// <summary>
                    /// OperationParams holds [path text, include-root flag text].
                    /// </summary>
                    PropertyCaptionFromPinfo,
                    /// <summary>
                    /// OperationParams holds [registry id].
                    /// </summary>
                    EntityCaptionFromType,
                    /// <summary>
                    /// OperationParams holds [registry id or type name, member name].
                    /// </summary>
                    EnumElementCaption,
                }

                public CalculatedLocalizedParamOperation Operation { get; set; }
                public List<string> OperationParams { get; set; }
                /// <summary>
                /// When set, the argument replaces this exact text in the template instead of
                /// taking a positional slot. No constructor sets it.
                /// </summary>
                public string? NamedPlaceholder { get; set; }
                #endregion public properties

                private CalculatedLocalizedParam()
                {
                }
                public CalculatedLocalizedParam(string str)
                {
                    Operation = CalculatedLocalizedParamOperation.SimpleString;
                    OperationParams = new List<string>() { str };
                }
                public CalculatedLocalizedParam(string? sr_Key, Type? sr_Type)
                {
                    Operation = CalculatedLocalizedParamOperation.SRString;
                    OperationParams = new List<string>() { sr_Type?.GetAssemblyQualifiedNameWithoutVersion(), sr_Key };
                }

                public CalculatedLocalizedParam(bool includingRoot, PropertyPathInfo pinfo)
                {
                    _ = pinfo ?? throw new ArgumentNullException("pinfo");
                    Operation = CalculatedLocalizedParamOperation.PropertyCaptionFromPinfo;
                    // Precondition: the path's ToString form must parse back through the
                    // PropertyPathInfo(string) constructor that Localize uses.
                    OperationParams = new List<string>() { pinfo.ToString(), includingRoot.ToString() };
                }

                public CalculatedLocalizedParam(Type entityType)
                {
                    string id = ClassesByIdRegistry.IdByType.TryGetValue(entityType, out var idclassname) ? idclassname.Item2 : new Guid().ToString(); //if id not found return new Guid()
                    Operation = CalculatedLocalizedParamOperation.EntityCaptionFromType;
                    OperationParams = new List<string>() { id };
                }

                public CalculatedLocalizedParam(Type enumType, string enumStr)
                {
                    // Registered enums are stored by id and others by type name; Localize tries
                    // the registry first and then Type.GetType, so either form resolves.
                    string enumTypeStr = ClassesByIdRegistry.IdByType.TryGetValue(enumType, out var idclassname) ? idclassname.Item2 : enumType.GetAssemblyQualifiedNameWithoutVersion();
                    Operation = CalculatedLocalizedParamOperation.EnumElementCaption;
                    OperationParams = new List<string>() { enumTypeStr, enumStr };
                }

                /// <summary>
                /// Parameters that are missing or too short make every operation return an empty
                /// string instead of throwing.
                /// </summary>
                public string? Localize()
                {
                    OperationParams = OperationParams ?? new List<string>();
                    switch (Operation)
                    {
                        case CalculatedLocalizedParamOperation.SimpleString:
                            return String.Concat(OperationParams) ?? "";

                        case CalculatedLocalizedParamOperation.SRString:
                            if (OperationParams.Count > 1)
                                return GetSRString(OperationParams[0], OperationParams[1]);

                            break;
                        case CalculatedLocalizedParamOperation.PropertyCaptionFromPinfo:
                            if (OperationParams.Count > 0)
                            {
                                var include = false;
                                var pinfo = new PropertyPathInfo(OperationParams[0]);
                                if (OperationParams.Count > 1)
                                    bool.TryParse(OperationParams[1], out include);
                                return GetPropertyCaption(pinfo, include);
                            }
                            break;

                        case CalculatedLocalizedParamOperation.EntityCaptionFromType:
                            if (OperationParams.Count > 0)
                            {
                                return GetEntityCaption(ClassesByIdRegistry.GetTypeById(OperationParams[0]));
                            }
                            break;

                        case CalculatedLocalizedParamOperation.EnumElementCaption:
                            if (OperationParams.Count > 1)
                            {
                                var enumType = ClassesByIdRegistry.GetTypeById(OperationParams[0]) ?? Type.GetType(OperationParams[0]);
                                // An enum type that cannot be resolved returns the raw member name
                                // instead of a caption.
                                return enumType == null ? OperationParams[1] : GetEnumElementCaption(OperationParams[1], enumType);
                            }
                            break;
                    }
                    return "";
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Memoized per container type. It looks for a nested type named "Keys_SR" with a public
        /// static one-argument GetString and wraps that method in a Func that passes the key as the
        /// single argument. It returns null when either one is missing.
        /// </summary>
        static readonly Func<Type, Func<string, string>> _getStringFastAccessor = CacheHelper.MemoizeGlobal((Type srContainerType) =>
        {
            var keysSR_Type = Array.Find(srContainerType.GetNestedTypes(), x => x.Name == "Keys_SR");
            if (keysSR_Type == null)
                return null;

            var getStringMethodInfo = Array.Find(keysSR_Type.GetMethods(BindingFlags.Static | BindingFlags.Public),
                x => x.Name == "GetString" && x.GetParameters().Length == 1);
            if (getStringMethodInfo == null)
                return null;
            var lbm = DelegateFactory.CreateStatic(getStringMethodInfo);

            return (Func<string, string>)((string key) => (string)lbm.Invoke(new object[] { key }));
        }, "LocalizationHelper#_getStringFastAccessor");

        /// <summary>
        /// Memoized per (type, key, culture), so each miss builds a ResourceManager over the
        /// "&lt;FullName&gt;.srt" resources in the type's assembly. GetString gives null for a
        /// missing key.
        /// </summary>
        private static readonly Func<Type, string, CultureInfo, string?> _getResourceValue = CacheHelper.MemoizeGlobal((Type resourceType, string key, CultureInfo culture) =>
        {
            var resManager = new ResourceManager(resourceType.FullName + ".srt", resourceType.Assembly);
            return resManager.GetString(key, culture);
        }, "LocalizationHelper#_getResourceValue");

        /// <summary>
        /// The key is the member name that GetMemberName extracts from the expression, so renaming
        /// the member changes the key.
        /// </summary>
        public static string? GetResourceValue<TResType>(Expression<Func<TResType, object>> exp, CultureInfo culture)
        {
            var resourceType = typeof(TResType);
            var key = exp.GetMemberName();
            return GetResourceValue(resourceType, key, culture);
        }


        public static string? GetResourceValue(Type resourceType, string key, CultureInfo culture)
        {
            return _getResourceValue(resourceType, key, culture);
        }


        /// <summary>
        /// The result is null when the container has no Keys_SR type or no GetString on it, so
        /// callers must check before invoking it.
        /// </summary>
        public static Func<string, string?> GetStringFastAccessor(Type srContainerType) { return _getStringFastAccessor(srContainerType); }

    }
}
