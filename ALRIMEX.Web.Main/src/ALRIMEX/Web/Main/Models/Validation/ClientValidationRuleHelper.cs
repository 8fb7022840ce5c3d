/*
 * Turns the validation constraints declared on a model's container class into MVC client
 * validation rules for one property. The public GetRules walks the container type's class
 * hierarchy and asks the IoC-provided validator for each class's constraints. It passes them to
 * the private GetRules, which builds rules through the emitter table set up in the constructor and
 * merges repeatable attributes of one type into a single rule with bracketed parameter and message
 * lists. Relationship constraints on other properties that name the current property are added as
 * opposite rules. IsRuleListContain deduplicates at each merge, and the message language comes
 * from the "lang" cookie.
 */
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.EmptinessValidation;
using MiroLin.BL.Validation.CustomValidation.RelationshipValidation;
using MiroLin.BL.Validation.CustomValidation.UniqueValidation;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL.Validation.CustomValidation.ConditionalValidation;
using MiroLin.Tech.BL.Localization;
using IValidator = MiroLin.BL.IValidator;

namespace ALRIMEX.Web.Main.Models.Validation
{
    /// <summary>
    /// Custom NHibernate validator's attributes mapper for MVC framework
    /// </summary>
    internal class ClientValidationRuleHelper
    {
        /// <summary>
        /// The client validation type name produced for RelationshipAttribute; IsRuleListContain
        /// uses it to decide whether two rules of the same type must also have their parameters
        /// compared.
        /// </summary>
        private static readonly string RELATIONSHIP_VALIDATION_TYPE =
           ValidationAttributesMapper.GetAttributeTypeName(typeof(RelationshipAttribute));

        #region Properties

        /// <summary>
        /// Gets the rule emmiters.
        /// </summary>
        /// <value>The rule emmiters.</value>
        internal RuleEmitterList<IRuleArgs> RuleEmmiters
        {
            // If the list has been emptied after construction, it is rebuilt here before use, so
            // callers always get the full table of emitters.
            get
            {
                if (_ruleEmitters.IsEmpty())
                    GenerateRuleEmitterList();

                return _ruleEmitters;
            }
        }

        /// <summary>
        /// Created once in the constructor and only filled afterwards, which is why it can be
        /// readonly and still be refilled by the getter.
        /// </summary>
        private readonly RuleEmitterList<IRuleArgs> _ruleEmitters;

        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientValidationRuleHelper"/> class.
        /// </summary>
        public ClientValidationRuleHelper()
        {
            // The list must exist before GenerateRuleEmitterList runs, because that method only
            // appends to it.
            _ruleEmitters = new RuleEmitterList<IRuleArgs>();
            GenerateRuleEmitterList();
        }

        /// <summary>
        /// Registers one emitter per constraint attribute type, then lets every
        /// ICustomValidatorProvider from the IoC container append its own emitters to the same
        /// list.
        /// </summary>
        private void GenerateRuleEmitterList()
        {
            // Each emitter receives the attribute, the property metadata, an unused third argument
            // and the language id. Most types go through GetClientRuleEx with the attribute's
            // runtime type, ComparisonAttribute also passes the property's model type, and
            // UniqueAttribute is registered with the mapper method directly.
            _ruleEmitters.AddSingle<NotNullNotEmptyAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<NotEmptyAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<NotNullAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<DigitsAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<LengthAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<MinAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<MaxAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<RangeAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<PatternAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<ComparisonAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid, m.ModelType))
                         .AddSingle<EmptyAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRuleEx(x, x.GetType(), m, lid))
                         .AddSingle<RelationshipAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRule(x, m, lid))
                         .AddSingle<ConditionalAttribute>((x, m, _, lid) => ValidationAttributesMapper.GetClientRule(x, m, lid))
                         .AddSingle<UniqueAttribute>(ValidationAttributesMapper.GetClientRule);

            //Добавляем в перечень правил - правила из провайдеров
            foreach (var cr in IocContainer.GetAll<ICustomValidatorProvider>())
                cr.AddRules(_ruleEmitters);
        }

        #endregion

        #region Methods

        #region Private Methods

        /// <summary>
        /// Returns the name that constraints are actually declared under: the raw property name if
        /// the container class has IRuleArgs constraints on it, otherwise the name with suffixes
        /// stripped.
        /// </summary>
        private static string GetPropertyName(ModelMetadata metadata)
        {
            var propName = metadata.PropertyName;

            return (IocContainer.Get<IValidator>().GetClassValidator(metadata.GetContainerType()).GetMemberConstraints(propName).OfType<IRuleArgs>().ToList().Count == 0) ?
                propName.GetPropertyWoSuffixes() :
                propName;
        }

        /// <summary>
        /// Builds the reverse side of relationship constraints: a RelationshipAttribute on another
        /// property whose PropertyToCompare equals this property produces a client rule for this
        /// property.
        /// </summary>
        private static IEnumerable<ModelClientValidationRule> GetOppositeClientValidationRules(IClassValidator validator, ModelMetadata metadata, int langId)
        {
            var oppositeRules = new List<ModelClientValidationRule>();
            var containerType = metadata.GetContainerType();
            var propName = GetPropertyName(metadata);

            //Смотрим противоположное свойство на предмет наличия атрибута проверки связей
            var class_props = containerType.GetProperties();
            foreach (var prop in class_props)
            {
                // Names are compared after suffix stripping on both sides, so the current property
                // and its suffixed variants are never treated as their own opposite.
                var oppositePropName = prop.Name.GetPropertyWoSuffixes();
                if (string.CompareOrdinal(oppositePropName, propName) == 0)
                    continue;

                // Constraints are looked up under the stripped name of the other property, so a
                // relationship declared on a base name also applies to its suffixed variants.
                var tmp_relas = validator.GetMemberConstraints(oppositePropName).OfType<RelationshipAttribute>();
                // Grouping by runtime type gives one merged rule per RelationshipAttribute subtype
                // found on the opposite property.
                var tmp_cons = tmp_relas.GroupBy(a => a.GetType()).ToList();

                //Идем по группам констрейнтов конкретного типа констрейнта
                foreach (var ca in tmp_cons)
                {
                    // The first matching attribute supplies the rule object and the opening of the
                    // parameter list; later matches only add their ruleparams. With two matching
                    // attributes giving "a" and "b", ruleparams becomes "[a,b]".
                    ModelClientValidationRule mvr = null;
                    var j = 0;
                    var sb = PooledStringBuilder.Get();

                    //Берем атрибут конкретного типа, формируем параметры валидатора, которые 
                    //будут формироваться в UI
                    //Ключи - значения должны быть строками
                    foreach (var ratt in ca)
                    {
                        //Сравниваем свойства - если относятся к данному атрибуту - генерим правило валидации
                        if (string.CompareOrdinal(ratt.PropertyToCompare, propName) == 0)
                        {
                            if (j == 0)
                            {
                                // The opposite property's type is passed so that the rule is built
                                // for that property's type, while the metadata still describes the
                                // current property.
                                mvr = ValidationAttributesMapper.GetOppositeRelationshipClientRule(ratt, metadata, langId, prop.PropertyType);
                                sb.Append('[')
                                  .Append(mvr.ValidationParameters["ruleparams"]);
                            }
                            else
                            {
                                var mvrTemp = ValidationAttributesMapper.GetOppositeRelationshipClientRule(ratt, metadata, langId, prop.PropertyType);
                                sb.Append(',')
                                  .Append(mvrTemp.ValidationParameters["ruleparams"]);
                            }

                            j++;
                        }
                    }

                    // The rule is only added when at least one attribute in the group pointed at
                    // the current property.
                    if (mvr != null)
                    {
                        mvr.ValidationParameters["ruleparams"] = sb.Append(']')
                                                                   .GetStringAndRelease();
                        mvr.ValidationParameters.Remove("multy");//убираем признак мульти - так как он использовался для генерации параметров правил
                        oppositeRules.Add(mvr);
                    }
                }
            }

            return oppositeRules;
        }

        /// <summary>
        /// Reads the language id from the "lang" cookie. A missing context or handler, a missing
        /// cookie, or a value that is not an integer all fall back to the LCID of the default
        /// culture.
        /// </summary>
        private static int GetCookiesCulture(HttpContextBase context)
        {
            if (context?.Handler == null)
                return UserCultureLocalizationHelper.GetDefaultCultureInfo().LCID;

            var cookie = context.Request.Cookies.Get("lang");
            if (cookie == null)
                return UserCultureLocalizationHelper.GetDefaultCultureInfo().LCID;
            if (!int.TryParse(cookie.Value, out var lid))
                return UserCultureLocalizationHelper.GetDefaultCultureInfo().LCID;

            // Any integer is accepted as is, without checking that it is a known culture id.
            return lid;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Collects client rules for the property across the container type and its base classes,
        /// keeping the first occurrence of each rule.
        /// </summary>
        internal IReadOnlyCollection<ModelClientValidationRule> GetRules(ModelMetadata metadata, ControllerContext context)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            // Metadata without a container type, such as a top-level model, has no declared
            // constraints, so an empty result is returned.
            var type = metadata.ContainerType;
            if (type == null)
                return Array.Empty<ModelClientValidationRule>();

            var rules = new List<ModelClientValidationRule>();
            // An NHibernate proxy type is replaced by its base type here and at each step up the
            // hierarchy, so constraints are read from the mapped class rather than the proxy.
            if (type.IsNHibProxy())
                type = type.BaseType;

            // The language id is computed once and shared by every class level.
            var langId = GetCookiesCulture(context.HttpContext);

            // The walk stops at the end of the hierarchy or at a closed generic type made from
            // Entity<>, so that type and its ancestors are not checked for constraints.
            while (type != null && (!type.IsGenericType || type.IsGenericType && type.GetGenericTypeDefinition() != typeof(Entity<>)))
            {
                var validator = IocContainer.Get<IValidator>().GetClassValidator(type);
                if (validator != null && validator.HasValidationRules)
                {
                    // Rules from the more derived class are added first, so on a duplicate the
                    // derived class's version is the one kept.
                    var classRules = GetRules(metadata, context, langId, validator);
                    foreach (var clientRule in classRules)
                        if (!IsRuleListContain(rules, clientRule))
                            rules.Add(clientRule);
                }
                type = type.BaseType;
                // Returns as soon as the hierarchy ends; the final return covers leaving the loop
                // at an Entity<> type.
                if (type == null)
                    return rules;
                if (type.IsNHibProxy())
                    type = type.BaseType;
            }

            return rules;
        }

        /// <summary>
        /// Decides whether an equivalent rule is already in the list. For most types a matching
        /// ValidationType is enough, because only one rule of each type is kept; relationship rules
        /// can occur several times and also need equal parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool IsRuleListContain(List<ModelClientValidationRule> rules, ModelClientValidationRule rule)
        {
            if (rules.Count == 0)
                return false;

            var vt = rule.ValidationType;
            var isRelVal = string.CompareOrdinal(RELATIONSHIP_VALIDATION_TYPE, vt) == 0;
            foreach (var r in rules)
            {
                if (string.CompareOrdinal(r.ValidationType, vt) != 0)
                    continue;

                if (!isRelVal)
                    return true;

                // b becomes true at the first parameter of the stored rule whose string value
                // differs from the same key on the new rule; a stored rule whose parameters all
                // match, or that has none, counts as a duplicate.
                var b = false;
                foreach (var pkv in r.ValidationParameters)
                {
                    b = string.CompareOrdinal((string)r.ValidationParameters[pkv.Key], (string)rule.ValidationParameters[pkv.Key]) != 0;
                    if (b)
                        break;
                }
                if (!b)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Выясняет, стоит ли пропускать данное условие
        /// Цель метода - определить - явялется ли данный атрибут слишком строгим констарйнтом для nullable типов
        /// Валидация будет производиться сервером
        /// </summary>
        /// <param name="isNullablePropertyType">if set to <c>true</c> [is nullable property type].</param>
        /// <param name="attrToCheck">The attr to check.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool IsToSkipConstraint(bool isNullablePropertyType, IRuleArgs attrToCheck)
        {
            // Only the exact DigitsAttribute type is skipped; subclasses of it still produce
            // client rules.
            return isNullablePropertyType && attrToCheck.GetType() == typeof(DigitsAttribute);
        }

        /// <summary>
        /// Builds the client rules that a single class validator declares for the property: merged
        /// rules for repeatable attributes, single rules for the remaining constraints, then
        /// opposite relationship rules.
        /// </summary>
        private List<ModelClientValidationRule> GetRules(ModelMetadata metadata,
                                                         ControllerContext context,
                                                         int langId,
                                                         IClassValidator validator)
        {
            var propName = metadata.PropertyName;

            //Формируем список констрейнтов из данного валидатора на данное свойство
            List<IRuleArgs> tmpValidators = validator.GetMemberConstraints(propName).OfType<IRuleArgs>().ToList();
            // Constraints are first looked up under the exact property name and, only if none
            // exist, under the name without suffixes; the opposite-rule lookup uses
            // GetPropertyName with the same logic.
            if (tmpValidators == null || tmpValidators.Count == 0)
            {
                propName = propName.GetPropertyWoSuffixes();//Если не нашли - пробуем поискать без суффиксов
                tmpValidators = validator.GetMemberConstraints(propName).OfType<IRuleArgs>().ToList();
            }

            var modelType = metadata.ModelType;
            // True only for Nullable<T> model types; reference types are not treated as nullable
            // here.
            var isNullablePropertyType = modelType.IsGenericType && modelType.GetGenericTypeDefinition() == typeof(Nullable<>);

            var clientRules = new List<ModelClientValidationRule>();
            if (tmpValidators?.Count > 0)
            {
                //Идем по иерархии типов атрибутов - смотрим - чтобы неинстанцированные были первыми - т.к. они
                //определяют логику валидации
                //Валидаторы, кроме наследуемых - тоже приоритетны, но если несколько валидраоторов (при одинаковых правилах) имеют разные
                //сообщения - то формируется только ошибка первого валидатора
                tmpValidators = tmpValidators.Where(c => !c.GetType().IsInstanceAttribute()).ToList();
                // Only BaseAttribute constraints that allow multiple usage are grouped by type;
                // every other constraint is emitted separately below.
                var cons = tmpValidators.OfType<BaseAttribute>()
                                             .Where(c => c.AllowMultipleUsage)
                                             .GroupBy(c => c.GetType())
                                             .ToArray();

                //Идем по группам констрейнтов конкретного типа констрейнта
                foreach (var ca in cons)
                {
                    // The first attribute of a group decides whether the whole group is skipped
                    // and supplies the rule object that the others are merged into.
                    var firstAttr = ca.First();

                    if (IsToSkipConstraint(isNullablePropertyType, firstAttr))
                        continue;

                    //Берем первый атрибут конкретного типа, формируем параметры валидатора, которые 
                    //будут формироваться в UI
                    //Ключи - значения должны быть строками
                    var rulesToApply = RuleEmmiters.EmitRules(firstAttr, metadata, context, langId).ToList();
                    // The first emitted rule carries the merged result; ruleparams from the first
                    // attribute's other emitted rules are appended, but their messages are not.
                    var mvr = rulesToApply[0];
                    //При обработке атрибутов с одним типом используем только первый повторяющийся атрибут
                    //Для всех остальных атрибутов текст сообщения - собирается позже
                    var sb = PooledStringBuilder.Get();
                    var sbMsgs = PooledStringBuilder.Get();
                    // Parameters and messages are built as bracketed lists. Two MinAttribute
                    // constraints giving ruleparams "p1" and "p2" with messages m1 and m2 yield
                    // "[p1,p2]" and ["m1","m2"].
                    sb.Append('[')
                      .Append(mvr.ValidationParameters["ruleparams"] as string);
                    sbMsgs.Append("[\"")
                          .Append(mvr.ErrorMessage)
                          .Append('\"');

                    //Так как в нашей обработке
                    //Дополнительный идет только сообщение
                    foreach (var r in rulesToApply.Skip(1))
                    {
                        sb.Append(',')
                          .Append(r.ValidationParameters["ruleparams"] as string);
                    }

                    foreach (var ratt in ca.Skip(1))//Скипаем - первый атрибут менять ненужно - так как уже имеем необходимый набор параметров
                    {
                        if (IsToSkipConstraint(isNullablePropertyType, ratt))
                            continue;

                        // Every rule emitted for a further attribute adds both its parameters and
                        // its message, so the two lists stay aligned with the attributes.
                        foreach (var r in RuleEmmiters.EmitRules(ratt, metadata, context, langId).ToList())
                        {
                            sb.Append(',')
                              .Append(r.ValidationParameters["ruleparams"] as string);
                            sbMsgs.Append(",\"")
                                  .Append(r.ErrorMessage)
                                  .Append('\"');
                        }
                    }

                    // A group of one attribute keeps its plain message; only larger groups get the
                    // bracketed message list.
                    mvr.ErrorMessage = ca.Count() == 1 ? mvr.ErrorMessage : sbMsgs.Append(']').ToString();
                    PooledStringBuilder.Free(sbMsgs);
                    // The parameter list is always bracketed, even for a single attribute.
                    mvr.ValidationParameters["ruleparams"] = sb.Append(']')
                                                               .GetStringAndRelease();
                    mvr.ValidationParameters.Remove("multy");//убираем признак мульти - так как он использовался для генерации параметров правил
                    if (!IsRuleListContain(clientRules, mvr))
                        clientRules.Add(mvr);
                }

                //Идем в список наследуемых атрибутов, исключая предыдущие
                //И также смотрим, какие  из них не входят в общий список констрейнтов
                var excepted = tmpValidators.Except(cons.SelectMany(cg => cg.Select(gg => gg)));
                // These are the constraints left after the instance-attribute filter that did not
                // fall into any repeatable group; each is emitted alone and deduplicated against
                // the rules built so far.
                foreach (var c in excepted)
                {
                    if (IsToSkipConstraint(isNullablePropertyType, c))
                        continue;

                    foreach (var r in RuleEmmiters.EmitRules(c, metadata, context, langId))
                        if (!IsRuleListContain(clientRules, r))
                            clientRules.Add(r);
                }
            }

            //Опасная и сырая функция, лучше таких избегать
            //Вытаскивает из всех свойств типа - атрибуты ValidationRelationshipAttribute
            //Если такие есть - и они указывают на текущее свойство (metadata.Propertyname) - 
            //создается соответствующий атрибут для текущего типа
            var oppositeRules = GetOppositeClientValidationRules(validator, metadata, langId);
            // Opposite rules are merged last, so a rule already built from this property's own
            // constraints takes precedence over an equivalent opposite rule.
            foreach (var r in oppositeRules)
                if (!IsRuleListContain(clientRules, r))
                    clientRules.Add(r);

            return clientRules;
        }

        #endregion

        #endregion
    }
}
