/*
 * Defines an abstract attribute that carries a resource key, the resource class to read it from
 * and optional argument keys, and turns them into a localized message. When arguments are present,
 * each argument is itself looked up as a resource key, and the results fill the format string
 * found under the main key. GetLocalizedMessage reads through a fast accessor from
 * LocalizationHelper, or else through a static property of the resource type found by reflection.
 * GetLocalizedMessageForCult instead reads from a ResourceManager cached per resource type, for a
 * given culture.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Resources;
using MiroLin.Tools;

namespace MiroLin.BL.Localization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public abstract class BaseLocalizedMessageAttribute : Attribute
    {
        public string ResourceKey { get; }
        public Type ResourceType { get; }
        public string[] Arguments { get; }

        protected BaseLocalizedMessageAttribute(string key, Type type)
        {
            ResourceKey = key;
            ResourceType = type;
        }

        protected BaseLocalizedMessageAttribute(string format, string[] args, Type type): this(format, type)
        {
            // Arguments stays null only when the key-only constructor is used; this constructor
            // throws on args that fail IsNullOrEmpty, and a non-null Arguments selects the format
            // path.
            if (args.IsNullOrEmpty())
                throw new ArgumentException("Args must not be empty.", "args");
            Arguments = args;
        }

        public virtual string GetLocalizedMessage()
        {
            if (Arguments != null)
                return GetLocalizedFormatMessage(GetLocalizedMessage);
            return GetLocalizedMessage(ResourceKey);
        }

        protected string GetLocalizedMessage(string key)
        {
            var fastAccessor = LocalizationHelper.GetStringFastAccessor(ResourceType);
            if (fastAccessor != null)
                return fastAccessor(key);

            // Fallback lookup: an exact, culture-invariant match of the key against the type's
            // public properties, read as a static value; a missing property gives null.
            var field = Array.Find(ResourceType.GetProperties(), p => p.Name.Equals(key, StringComparison.InvariantCulture));
            return field == null ? null : (string)field.GetValue(null, null);
        }

        /// <summary>
        /// One ResourceManager is built per resource type, with the base name being the type's full
        /// name plus ".srt", and is memoized under a global key so later calls reuse it.
        /// </summary>
        internal static readonly Func<Type, ResourceManager> _getLocalizationResourceManager = CacheHelper.MemoizeGlobal(
            (Type resourceType) => new ResourceManager(resourceType.FullName + ".srt", resourceType.Assembly)
         , "BaseLocalizedMessageAttribute#_getLocalizationResourceManager", true);
        public string GetLocalizedMessageForCult(System.Globalization.CultureInfo culture)
        {
            // For any value other than 0, no lookup happens and the key itself is returned with an
            // "l:" prefix.
            if (LocalizationHelper.DisplayLocalizationConst() == 0)
            {
                var manager = _getLocalizationResourceManager(ResourceType);
                if (Arguments != null)
                    return GetLocalizedFormatMessage(key =>
                    {
                        return manager.GetString(key, culture);
                    });
                else
                    return manager.GetString(ResourceKey, culture);
            }
            else
                return "l:" + ResourceKey;
        }

        private string GetLocalizedFormatMessage(Func<string, string> getLocalVal)
        {
            var localizedArgs = new string[Arguments.Length];
            for (int i = 0; i < localizedArgs.Length; i++)
            {
                localizedArgs[i] = getLocalVal(Arguments[i]);
            }
            // Example: a key whose text is "{0} of {1}", with argument keys resolving to "x" and
            // "y", gives "x of y"; the provider comes from Cult.Inv().
            return string.Format(Cult.Inv(), getLocalVal(ResourceKey), localizedArgs);
        }

    }
}
