/*
 * Configures and wraps an NHibernate Validator engine and turns its invalid values into localized
 * result objects. Validator builds the engine lazily on first use: it installs a shared engine
 * provider, sets the message interpolator, adds mappings from every IMappingSource in the
 * container, and chooses DDL constraint generation from ToGenDDL, which therefore has to be set
 * before the first call. ValidationMessageInterpolator swaps brace-wrapped resource keys for text
 * from registered localizers before default interpolation, and ValidationResult copies each
 * invalid value with its message localized. Boxed scope values and context tag arrays give
 * reusable activeTags arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Validator.Cfg;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Event;
using NHibernate.Validator.Mappings;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace MiroLin.BL
{
    /// <summary>
    /// Holds ValidationScope values already boxed as object, plus ready-made tag arrays, so callers
    /// can pass them as activeTags without boxing or allocating on each call.
    /// </summary>
    public static class ValidationScopeBoxed
    {
        public static readonly object Delete = ValidationScope.Delete;
        public static readonly object Insert = ValidationScope.Insert;
        public static readonly object Update = ValidationScope.Update;
        public static readonly object[] DeleteArr = new object[] {Delete};
        public static readonly object[] InsertArr = new object[] {Insert};
        public static readonly object[] UpdateArr = new object[] {Update};
        public static readonly object[] InsAndUpdArr = new object[] {Insert, Update};
    }

    public static class ValidationContexts
    {
        public const string FOR_BL_ONLY = "ForBusinessLogicOnly";
        public const string WARNINGS = "Warnings";
        public static readonly object[] FOR_BL_ONLY_ARR = new object[] {FOR_BL_ONLY};
        public static readonly object[] WARNINGS_ARR = new object[] {WARNINGS};
    }

    public sealed class BusinessLogicOnlyValidationContext<T> : IEquatable<BusinessLogicOnlyValidationContext<T>>
    {
		#region Equals/GetHashCode

		/// <summary>
		/// Picks the equality and hash strategy once per closed type: enums and types that do not
		/// implement IEquatable&lt;T&gt; both use EqualityComparer&lt;T&gt;.Default, while
		/// IEquatable&lt;T&gt; types call their own Equals directly.
		/// </summary>
		static BusinessLogicOnlyValidationContext() {
			if (typeof(T).IsEnum) {
				var cmprr = EqualityComparer<T>.Default;
				_isEq = (me, other) => cmprr.Equals(me.ValidationContext, other.ValidationContext);
				_hashCode = (vc) => cmprr.GetHashCode(vc);
			} else if(typeof(IEquatable<T>).IsAssignableFrom(typeof(T))) {
				// This path dereferences the context value, so for reference types implementing
				// IEquatable<T> the ValidationContext must be non-null for Equals and GetHashCode
				// to work.
				_isEq = (me, other) => ((IEquatable<T>)(me.ValidationContext)).Equals(other.ValidationContext);
				_hashCode = (vc) => vc.GetHashCode();
			} else {
				_isEq = (me, other) => EqualityComparer<T>.Default.Equals(me.ValidationContext, other.ValidationContext);
				_hashCode = (vc) => EqualityComparer<T>.Default.GetHashCode(vc);
			}
		}

		private static readonly Func<BusinessLogicOnlyValidationContext<T>, BusinessLogicOnlyValidationContext<T>, bool> _isEq;
		private static readonly Func<T, int> _hashCode;
		#endregion

		private BusinessLogicOnlyValidationContext(){}

        public BusinessLogicOnlyValidationContext(T validationContext)
        {
            ValidationContext = validationContext;
        }

        public T ValidationContext {get;}

		/// <summary>
		/// Two contexts are equal only when other is non-null and the per-type strategy matches
		/// their ValidationContext values.
		/// </summary>
		public bool Equals(BusinessLogicOnlyValidationContext<T> other) => other != null && _isEq(this, other);
		public override bool Equals(object obj) => Equals(obj as BusinessLogicOnlyValidationContext<T>);
		public override int GetHashCode() => _hashCode(ValidationContext);
    }

    public class ValidationMessageInterpolator : IMessageInterpolator
    {
        /// <summary>
        /// Localizers are tried in container order and the first non-blank answer wins; if none
        /// answers, the original braced message is kept, so the default interpolator still receives
        /// it.
        /// </summary>
        private static string GetValidationMessage(InterpolationInfo info)
        {
            var message = info.Message;
            // A message counts as a resource key if it starts with "{" and ends with "}". With
            // both braces the outer characters are stripped, for example "{validator.notnull}"
            // gives "notnull".
            if (message.Length >= 2 && message.StartsWith("{", StringComparison.InvariantCulture) &&
                message.EndsWith("}", StringComparison.InvariantCulture)) {
                var localizers = IocContainer.GetAll<IValidationMessageLocalizer>();
                // Replace removes every "validator." occurrence anywhere in the key, not only a
                // leading one.
                var resource = message.Substring(1, message.Length - 2).Replace("validator.", string.Empty);
                var newMessage = message;
                // Lookup is keyed by entity type and property name, so info.EntityInstance must be
                // set whenever the message is a braced key.
                var type = info.EntityInstance.GetType();
                var propertyName = info.PropertyName;
                foreach (var localizer in localizers) {
                    var local = localizer.GetLocalizedValidationMessage(resource, type, propertyName, false);
                    if (string.IsNullOrWhiteSpace(local))
                        continue;
                    newMessage = local;
                    break;
                }
                message = newMessage;
            }
            return message;
        }

        private static string GetLocalizerMessage(IValidationMessageLocalizer localizer, InterpolationInfo info,
            string resource = null, Type type = null, string propertyName = null)
        {
            var localizerMessage = localizer.GetLocalizedValidationMessage(resource, type, propertyName, false);
            var origInfoMessage = info.Message;
            info.Message = localizerMessage;
            var defaultMessage = info.DefaultInterpolator.Interpolate(info);
            info.Message = origInfoMessage;
            return localizer.GetLocalizedValidationMessage(string.CompareOrdinal(localizerMessage, defaultMessage) == 0 ? resource : defaultMessage, type, propertyName, true);
        }

        /// <summary>
        /// The localized text is written back into info itself, so the default interpolator then
        /// works on that text instead of the resource key.
        /// </summary>
        public string Interpolate(InterpolationInfo info)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));

            info.Message = GetValidationMessage(info);
            return info.DefaultInterpolator.Interpolate(info);
        }
    }

    [Serializable]
    public class ValidationResult : IValidationResult
    {
        /// <summary>
        /// Both messages lose their prefix; Message is the result after a localization attempt,
        /// while MessageCalculated keeps the unlocalized text.
        /// </summary>
        public ValidationResult(InvalidValue invalidValue)
        {
            if (invalidValue == null)
                throw new ArgumentNullException(nameof(invalidValue));
            PropertyName = invalidValue.PropertyName;
            PropertyPath = invalidValue.PropertyPath;
            var messageWoLocalization = ValidationMessageHelper.GetMessageWoPrefix(invalidValue.Message);
            Message = LocalizationHelper.CalculatedLocalizedString.TryLocalize(messageWoLocalization);
            MessageCalculated = messageWoLocalization;
            CheckedValue = invalidValue.Value;
            MatchTags = invalidValue.MatchTags;
        }

        public virtual string PropertyName { get; protected set; }
        public virtual string PropertyPath { get; protected set; }
        public virtual string Message { get; protected set; }
        public virtual object CheckedValue { get; protected set; }
        public virtual string MessageCalculated { get; protected set; }
        public ICollection<object> MatchTags { get; protected set; }
    }

    public class Validator : IValidator
    {
        private ValidatorEngine _engine;

        public Validator() {
            ToGenDDL = false;
        }

        public bool ToGenDDL { get; set; }

        /// <summary>
        /// Reading Engine triggers the same lazy initialisation as the public methods.
        /// </summary>
        internal ValidatorEngine Engine {
            get {
                Init();
                return _engine;
            }
        }

        /// <summary>
        /// The cast relies on GetMappings returning the configuration's own
        /// List&lt;IClassMapping&gt;, so the appended mappings, one per IMappingSource, become part
        /// of that configuration.
        /// </summary>
        private static IFluentConfiguration AddValidators(FluentConfiguration fluentConfiguration) {
            ((List<IClassMapping>)((IMappingsProvider)fluentConfiguration).GetMappings()).AddRange(IocContainer
                .GetAll<IMappingSource>()
                .Select(v => v.GetMapping()));
            return fluentConfiguration;
        }

        /// <summary>
        /// The work runs only until _engine is set; ToGenDDL is read here, so changing it
        /// afterwards has no effect on the engine.
        /// </summary>
        private void Init() {
            if (_engine != null)
                return;
            // This assignment replaces NHibernate Validator's global shared engine provider, and
            // the engine is taken from that provider rather than created directly.
            NHibernate.Validator.Cfg.Environment.SharedEngineProvider = new NHibernateSharedEngineProvider();
            var fluentConfiguration = new FluentConfiguration();
            // OverrideExternalWithAttribute lets attribute rules override externally mapped rules
            // for the same member.
            var integration = AddValidators(fluentConfiguration
                    .SetDefaultValidatorMode(ValidatorMode.OverrideExternalWithAttribute)
                    .SetMessageInterpolator<ValidationMessageInterpolator>() as FluentConfiguration)
                .IntegrateWithNHibernate;
            // Mapping-based generation is applied, but this configuration registers no validation
            // event listeners.
            integration.ApplyingGenerationFromMapping().AvoidingListenersRegister();
            if(ToGenDDL)
                integration.ApplyingDDLConstraints();
            else
                integration.AvoidingDDLConstraints();
            // Configure runs on the shared engine after it is obtained, so the fluent mappings and
            // the interpolator apply to that instance.
            _engine = NHibernate.Validator.Cfg.Environment.SharedEngineProvider.GetEngine();
            _engine.Configure(fluentConfiguration);
		}

        public bool IsValid(object entity, params object[] activeTags) {
            Init();
            return _engine.IsValid(entity, activeTags);
        }

        public static readonly IReadOnlyCollection<IValidationResult> _noResults = new IValidationResult[0];

        public IReadOnlyCollection<IValidationResult> ValidationResultsFor(object entity, params object[] activeTags) {
            Init();
            var mEntity = entity as IEntity;
            // For an unsaved entity (Id null) whose mapped id type is string, Id is set to "" on
            // the passed object itself before validation; other id types and non-IEntity objects
            // are validated unchanged.
            if (mEntity != null && mEntity.Id == null && MappingConvention.GetIdType(mEntity.GetType()) == typeof(string))
                mEntity.Id = "";
            return GetValidationResult(_engine.Validate(entity, activeTags));
		}

        public IClassValidator GetClassValidator(Type entityType) {
            Init();
            return _engine.GetClassValidator(entityType);
        }

        /// <summary>
        /// Validation uses the class validator of the given entityType instead of the runtime type
        /// of entity.
        /// </summary>
        public IReadOnlyCollection<IValidationResult> ValidateWithoutChildren(Type entityType, object entity, params object[] tags)
            => GetValidationResult(GetClassValidator(entityType).GetInvalidValues(entity, tags));

        /// <summary>
        /// The list is created only when the first invalid value appears; with none, an empty array
        /// is returned, so callers always get a non-null collection.
        /// </summary>
        private static IReadOnlyCollection<IValidationResult> GetValidationResult(IEnumerable<InvalidValue> invalidValues)
        {
            List<IValidationResult> results = null;
            foreach (var iv in invalidValues)
            {
                (results ?? (results = new List<IValidationResult>())).Add(new ValidationResult(iv));
            }
            return results ?? (IReadOnlyCollection<IValidationResult>) new IValidationResult[0];
        }
    }
}
