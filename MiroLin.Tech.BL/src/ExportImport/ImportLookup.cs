/*
 * Resolves a lookup's value from imported field values and text parameters through three entry
 * points that all end in the subclass's GetResultingValue. The untyped entry passes a dictionary
 * through, and otherwise sends the value on as a positional array. The typed array entry keys
 * values by the names of UsedEntityFields, then GeneratedFields. The dictionary entry converts
 * each declared parameter from text before resolving. The two error builders give subclasses a
 * standard error for no match and for several matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Base of the import lookups: resolves a T from the imported field values (used fields, then generated fields) and parameters.</summary>
    public abstract class ImportLookup<T> : IImportLookup<object[], T>
    {
        public virtual string Name => GetType().Name;
        public virtual bool IsRequired { get; set; }
        public abstract IReadOnlyList<LookupDependentField> UsedEntityFields { get; }
        public virtual IReadOnlyList<LookupGeneratedField> GeneratedFields => Array.Empty<LookupGeneratedField>();
        public virtual string Description => Name;
        public Type ReturnType => typeof(T);

        public abstract IDictionary<string, LookupParam> GetParameters();

        protected abstract T GetResultingValue(IDictionary<string, object> fieldValues, IDictionary<string, object> paramValues,
            PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors);

        /// <summary>Resolves the value from the field values (keyed, in the order of UsedEntityFields then GeneratedFields) and the parameters given as text (missing ones take their defaults).</summary>
        public virtual T GetProcessedValue(IDictionary<string, object> fieldValues, IDictionary<string, string> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors)
        {
            var pars = new Dictionary<string, object>();
            // A null GetParameters counts as no parameters. Every declared parameter gets an
            // entry, and keys in paramValues that are not declared are dropped.
            foreach (var p in GetParameters() ?? new Dictionary<string, LookupParam>())
            {
                string s = null;
                // A null dictionary, a missing key or a null value falls back to DefaultValue,
                // which may itself be null and then stays null through ConvertParam.
                if (paramValues == null || !paramValues.TryGetValue(p.Key, out s) || s == null) s = p.Value?.DefaultValue;
                pars[p.Key] = ConvertParam(s, p.Value?.Type);
            }
            return GetResultingValue(fieldValues, pars, lookupEntityPathInfo, importedMaster, out errors);
        }

        T IImportLookup<object[], T>.GetProcessedValue(object[] fieldValues, IDictionary<string, string> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors)
        {
            var names = UsedEntityFields.Select(f => f.Name).Concat(GeneratedFields.Select(f => f.Name)).ToList();
            var values = new Dictionary<string, object>();
            // The loop stops at the shorter of names and values. With two used fields, one
            // generated field and four values, the fourth value is dropped; with two values, the
            // generated field gets no entry.
            for (int i = 0; i < names.Count && i < (fieldValues?.Length ?? 0); i++)
                values[names[i]] = fieldValues[i];
            return GetProcessedValue(values, paramValues, lookupEntityPathInfo, importedMaster, out errors);
        }

        /// <summary>
        /// Any value that is neither a dictionary nor an object array, null included, is wrapped in
        /// a one-element array and so becomes the first used field's value.
        /// </summary>
        object IImportLookup.GetProcessedValue(object fieldValues, IDictionary<string, string> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors) =>
            fieldValues is IDictionary<string, object> d ? GetProcessedValue(d, paramValues, lookupEntityPathInfo, importedMaster, out errors)
                : ((IImportLookup<object[], T>)this).GetProcessedValue(fieldValues as object[] ?? new[] { fieldValues }, paramValues, lookupEntityPathInfo, importedMaster, out errors);

        private static object ConvertParam(string value, Type type)
        {
            // Without a declared type, or for string, the text is kept as is.
            if (value == null || type == null || type == typeof(string)) return value;
            // A nullable type converts as its underlying type, so int? is parsed as int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Enums parse by name ignoring case; other types convert with the invariant culture,
            // so "1.5" reads as 1.5 for a double on any server. Text that does not convert throws
            // out of GetProcessedValue.
            return type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// PropertyName stays null when no path is given.
        /// </summary>
        protected IImportError CreateNotResolvedError(PropertyPathInfo lookupEntityPathInfo) =>
            new ImportError { Level = ImportErrorLevel.Error, PropertyName = lookupEntityPathInfo?.ToString(), Description = Name + ": " + SR.Lookup + " - no match" };

        protected IImportError CreateMultipleResolvedError(PropertyPathInfo lookupEntityPathInfo) =>
            new ImportError { Level = ImportErrorLevel.Error, PropertyName = lookupEntityPathInfo?.ToString(), Description = Name + ": " + SR.Lookup + " - several matches" };
    }
}
