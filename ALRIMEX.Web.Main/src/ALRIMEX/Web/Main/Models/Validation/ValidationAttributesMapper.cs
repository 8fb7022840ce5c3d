/*
 * Builds MVC ModelClientValidationRule objects from NHibernate.Validator and custom rule
 * attributes. Each rule's ValidationType is the attribute class name without "Attribute",
 * lowercased. Its error message comes from MessageOrDefault, which picks a localized resource by
 * langId and formats it through DataAnnotations attributes. Its "ruleparams" holds the object
 * string from ValidationAttributeResolver, with extra members such as "valuetype" spliced in after
 * the first character. Relationship rules can be mirrored onto the compared property with the
 * relation changed, conditional rules serialize every chained rule into an array, and unique rules
 * point at the controller's ValidateUnique action. Most builders write attr.Message, so the
 * attribute instances themselves are changed while rules are built.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text;
using System.Web.Mvc;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.RelationshipValidation;
using System.Web.Routing;
using IRelationshipAttribute = MiroLin.BL.Validation.CustomValidation.RelationshipValidation.IRelationshipAttribute;
using System.Collections;
using MiroLin.Web.Models.Validation;
using ConditionalAttribute = MiroLin.BL.Validation.CustomValidation.ConditionalValidation.ConditionalAttribute;
using UniqueAttribute = MiroLin.BL.Validation.CustomValidation.UniqueValidation.UniqueAttribute;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.BL.NhibTune;
using MiroLin.Web.ViewModels;
using MiroLin.Web;

namespace ALRIMEX.Web.Main.Models.Validation
{
    #region mapper

    /// <summary>
    /// Maps NHibernate.Validator rule arguments into MVC m/js validation code
    /// </summary>
    public static class ValidationAttributesMapper
    {
        #region constants and members

        private const string ATTRIBUTE_STR = "Attribute";
        /// <summary>
        /// The numeric values, 0 to 4 in declaration order, are what the client receives as
        /// "valuetype", so reordering members changes those numbers.
        /// </summary>
        internal enum PropertyType
        {
            IntProperty,
            FloatProperty,
            DateTimeProperty,
            String,
            Boolean,
        }

        private static readonly int _attributeStrLen = ATTRIBUTE_STR.Length;

        #endregion

        #region api

        /// <summary>
        /// Assumes the name ends with "Attribute": "DigitsAttribute" gives "digits". Any name is
        /// cut by nine characters, and a name shorter than nine throws from Substring.
        /// </summary>
        internal static string GetAttributeTypeName(Type type)
        {
            string name = type.Name;
            return name.Substring(0, name.Length - _attributeStrLen).ToLowerInvariant();
        }

        #endregion

        #region utils

        /// <summary>
        /// Returns the PropertyType number as an invariant string. For example, int? is unwrapped
        /// to int and gives "0", decimal gives "1", DateTime gives "2", and an enum gives "3"
        /// because enums are treated as strings. A reference type other than string throws.
        /// </summary>
        private static string GetPropertyValueType(Type modelType)
        {
            if (!modelType.IsValueType && modelType != typeof(string))
            {
                throw new ArgumentException("property type should be value type", nameof(modelType));
            }
            // A generic value type, such as Nullable<T>, is replaced by its first type argument
            // before its type code is read.
            if (modelType.IsGenericType)//nullables
            {
                modelType = modelType.GetGenericArguments()[0];
                if (!modelType.IsValueType)
                {
                    throw new ArgumentException("property type should be value type", nameof(modelType));
                }
            }

            TypeCode typeCode = Type.GetTypeCode(modelType);
            // Type.GetTypeCode reports an enum's underlying integral code, so the IsEnum test must
            // come before the integer branch or enums would be sent as integers.
            if (typeCode == TypeCode.String || modelType.IsEnum)
            {
                return ((int)PropertyType.String).ToStringInvariant();
            }
            if (typeCode == TypeCode.DateTime)
            {
                return ((int)PropertyType.DateTimeProperty).ToStringInvariant();
            }
            if (typeCode == TypeCode.Decimal || typeCode == TypeCode.Double || typeCode == TypeCode.Single)
            {
                return ((int)PropertyType.FloatProperty).ToStringInvariant();
            }
            if (typeCode == TypeCode.Byte || typeCode == TypeCode.Int16 || typeCode == TypeCode.Int32 || typeCode == TypeCode.Int64 || typeCode == TypeCode.SByte || typeCode == TypeCode.UInt16 || typeCode == TypeCode.UInt32 || typeCode == TypeCode.UInt64)
            {
                return ((int)PropertyType.IntProperty).ToStringInvariant();
            }
            if (typeCode == TypeCode.Boolean)
            {
                return ((int)PropertyType.Boolean).ToStringInvariant();
            }
            // Value types with no listed code end here and throw, for example char (TypeCode.Char)
            // or Guid and TimeSpan (TypeCode.Object).
            throw new ArgumentException("property type should be either integer or floating point or date time", nameof(modelType));
        }

        private static string GetClientObjectString(IRuleArgs attr, string additionalPropertyStr)
        {
            // The original message is kept so the finally block restores it even when
            // serialization throws.
            string msg = attr.Message;
            try
            {
                // временно подменяем сообщение на без вызова дополнительного Enum.IsDefined
                ValidationMessageHelper.SetRuleArgsMessageWoLangId(attr);

                string baseStr = ValidationAttributeResolver.GetClientObjectString(attr);
                // Inserts the extra members right after the first character of the resolver's
                // output. For example, "{\"min\":1}" plus "\"valuetype\":0," gives
                // "{\"valuetype\":0,\"min\":1}". This requires non-empty output and extra text
                // that already ends with a comma.
                return baseStr.Substring(0, 1) + additionalPropertyStr + baseStr.Substring(1);
            }
            finally
            {
                attr.Message = msg;
            }
        }

        private static string GetClientObjectString(IRuleArgs attr, Type valueType, string additionalPropertyStr = null)
        {
            additionalPropertyStr = string.IsNullOrWhiteSpace(additionalPropertyStr) ? string.Empty : additionalPropertyStr;
            // A type implementing IComparable gets its own valuetype, and a Nullable<T> gets the
            // valuetype of T, since Nullable<T> itself does not implement IComparable. Any other
            // type gets only the extra text. A reference type other than string that implements
            // IComparable makes GetPropertyValueType throw.
            string additionalStr = valueType != null && valueType.IsImplementInterface(typeof(IComparable))
               ? "\"valuetype\":" + GetPropertyValueType(valueType) + "," + additionalPropertyStr :
               valueType != null && valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Nullable<>) ? "\"valuetype\":" + GetPropertyValueType(valueType.GetGenericArguments()[0]) + "," + additionalPropertyStr :
               additionalPropertyStr;
            return GetClientObjectString(attr, additionalStr);
        }

        /// <summary>
        /// The order matters: the resolved message is stored on attr before ErrorMessage is read
        /// and before "ruleparams" is serialized, so both carry that message.
        /// </summary>
        internal static ModelClientValidationRule GetClientRuleEx(IRuleArgs attr, Type attributeType, ModelMetadata metadata, int langId, Type propertyType = null)
        {
            var type = GetAttributeTypeName(attributeType);
            string errMsg = MessageOrDefault(attr, type, metadata, langId);
            attr.Message = errMsg;
            var result = new ModelClientValidationRule
            {
                ErrorMessage = ValidationMessageHelper.GetMessage(attr),
                ValidationType = type
            };
            result.ValidationParameters.Add("ruleparams", GetClientObjectString(attr, propertyType));
            // Attribute.TypeId defaults to the attribute's own Type. An attribute class that
            // overrides it to return something else gets an extra "multy" parameter with a null
            // value.
            if (!(((Attribute)attr).TypeId is Type))
            {
                result.ValidationParameters.Add("multy", null);
            }
            return result;
        }

        /// <summary>
        /// Returns the relation that the compared property must satisfy when the rule is checked
        /// from its side. Strict relations become non-strict and the reverse, e.g. GreaterThan becomes
        /// GreaterOrEqualTo. Relations not listed are returned unchanged.
        /// </summary>
        private static Relation GetOppositeRelationConstraintTo(Relation constraint)
        {
            switch (constraint)
            {
                case Relation.GreaterThan:
                    {
                        return Relation.GreaterOrEqualTo;
                    }
                case Relation.LessThan:
                    {
                        return Relation.LessOrEqualTo;
                    }
                case Relation.GreaterOrEqualTo:
                    {
                        return Relation.GreaterThan;
                    }
                case Relation.LessOrEqualTo:
                    {
                        return Relation.LessThan;
                    }

                default:
                    return constraint;
            }
        }

        /// <summary>
        /// Every relationship rule, including mirrored ones, is named from RelationshipAttribute,
        /// so the client sees "relationship" rather than "oppositerelationship".
        /// </summary>
        private static ModelClientValidationRule GetRelationshipClientRule(BaseAttribute attr, ModelMetadata metadata, int langId, Type propertyType)
        {
            return GetClientRuleEx(attr, typeof(RelationshipAttribute), metadata, langId, propertyType);
        }

        /// <summary>
        /// Describes a mirrored relationship rule. Its two internal setters write the inherited
        /// BaseAttribute fields for the multiple-usage flag and the owning property name.
        /// </summary>
        private sealed class OppositeRelationshipAttribute : BaseAttribute, IRelationshipAttribute
        {
            public string PropertyToCompare { get; set; }

            public Relation Relation { get; set; }

            internal void SetAllowMultipleUsage(bool allow)
            {
                _allowMultiple = allow;
            }

            internal void SetProperty(string property)
            {
                _propertyName = property;
            }
        }

        /// <summary>
        /// Swaps the roles of the two properties. A rule on "A" with PropertyToCompare "B" and
        /// GreaterThan becomes a rule on "B" comparing to "A" with GreaterOrEqualTo.
        /// </summary>
        internal static ModelClientValidationRule GetOppositeRelationshipClientRule(RelationshipAttribute attr, ModelMetadata metadata, int langId, Type propertyType)
        {
            var oppositeAttr = new OppositeRelationshipAttribute
            {
                PropertyToCompare = attr.Property,
                Relation = GetOppositeRelationConstraintTo(attr.Relation),
            };

            oppositeAttr.SetProperty(attr.PropertyToCompare);
            oppositeAttr.SetAllowMultipleUsage(attr.AllowMultipleUsage);

            // The message is built from the business-model type of the container rather than the
            // view model or proxy type, via GetContainerType.
            oppositeAttr.Message = RelationshipAttribute.GetPropertyRelationshipMessage(GetContainerType(metadata), oppositeAttr.Relation, oppositeAttr.Property, oppositeAttr.PropertyToCompare);
            return GetRelationshipClientRule(oppositeAttr, metadata, langId, propertyType);
        }

        internal static ModelClientValidationRule GetClientRule(RelationshipAttribute attr, ModelMetadata metadata, int langId)
        {
            // The property's own model type is passed as the value type, so relationship rules
            // always carry a "valuetype" member when that type is supported.
            return GetRelationshipClientRule(attr, metadata, langId, metadata.ModelType);
        }

        internal static ModelClientValidationRule GetClientRule(ConditionalAttribute attr, ModelMetadata metadata, int langId)
        {
            // Unlike GetClientRuleEx, the ErrorMessage here is MessageOrDefault's result, while
            // attr.Message is overwritten with the helper's message before serialization.
            string type = GetAttributeTypeName(attr.GetType());
            var errMsg = MessageOrDefault(attr, type, metadata, langId);
            attr.Message = ValidationMessageHelper.GetMessage(attr);
            var result = new ModelClientValidationRule()
            {
                ErrorMessage = errMsg,
                ValidationType = type
            };
            // The pooled builder must be returned through GetStringAndRelease below; capacity 512
            // is only the starting size.
            StringBuilder sb = PooledStringBuilder.Get(512).Append('[');
            foreach (var ruleGroup in attr.ConditionalChain.RuleGroups)
            {
                var rule = ruleGroup.Rule;
                // The second generic argument of the rule's PropertyRule<,> base is the compared
                // value's type, which sets "valuetype". For example, a DateTime argument produces
                // "valuetype":2.
                var args = rule.GetType().GetGenericSubclassLike(typeof(PropertyRule<,>)).GetGenericArguments()[1];
                var attribute = rule.GetAttribute();
                // Each entry starts with valuetype, then group, ruletype and conditionaloperator,
                // for example
                // {"valuetype":0,"group":1,"ruletype":"range","conditionaloperator":0,...}.
                var addStr = "\"group\":" + ruleGroup.Group.ToStringInvariant()
                    + ",\"ruletype\":\"" + GetAttributeTypeName(attribute.GetType())
                    + "\",\"" + "ConditionalOperator".ToLowerInvariant() + "\"" + ":" + ((int)rule.ConditionalOperator).ToStringInvariant()
                    + ",";
                sb.Append(GetClientObjectString(attribute, args, addStr)).Append(',');
            }
            // Removes the trailing comma after the last entry; an empty chain trims nothing from
            // "[" and yields "[]".
            sb = sb.TrimEnd(',').Append(']');

            result.ValidationParameters.Add("ruleparams", PooledStringBuilder.GetStringAndRelease(sb));
            return result;
        }

        internal static ModelClientValidationRule GetClientRule(UniqueAttribute attr, ModelMetadata metadata, ControllerContext ctx, int langId)
        {
            // Callers get null, not a rule, when the controller does not implement
            // IValidateUniqueController and must skip it.
            if (!ctx.Controller.GetType().IsImplementInterface(typeof(IValidateUniqueController)))
            {
                return null;
            }

            string type = GetAttributeTypeName(attr.GetType());                       //Get unique validation name
            string errorMessage = MessageOrDefault(attr, type, metadata, langId);
            attr.Message = errorMessage;

            var result = new ModelClientValidationRule()
            {
                ErrorMessage = errorMessage,
                ValidationType = type
            };

            //Get base controller name 
            var vpRoute = new RouteValueDictionary
            {
                { "controller", ((IxnedorBaseController)ctx.Controller).ControllerName },
                { "action", "ValidateUnique" }
            };
            // Resolves the ValidateUnique action of the current controller through the route
            // table, using the current request context for area and ambient values.
            VirtualPathData path = RouteCollectionExtensions.GetVirtualPathForArea(RouteTable.Routes, ctx.RequestContext, null, vpRoute);
            ICollection<object> tagCollection = attr.TagCollection;
            // The client is told to call that URL with the current request's HTTP method, with the
            // key label fixed as "Id" and the attribute's tags.
            var arguments = new
            {
                url = path.VirtualPath,
                method = ctx.HttpContext.Request.HttpMethod,
                pkLabel = "Id",
                tags = tagCollection,
                message = ValidationMessageHelper.GetMessage(attr)
            };

            result.ValidationParameters.Add("ruleparams", ValidationAttributeResolver.GetClientObjectString(arguments));
            return result;
        }
        #endregion

        #region help methods

        /// <summary>
        /// Возвращает встроенное сообщение или дефолтное
        /// </summary>
        private static string MessageOrDefault(IRuleArgs attr, string attributeName, ModelMetadata metadata, int langId)
        {
            // langId serves twice, as a LocalCultureEnum value here and as an LCID in GetLocalSR,
            // so it must be valid for both.
            var locCulture = (LocalCultureEnum)langId;

            // The existing message is kept only when it is non-null, is not a "{validator." key,
            // is already in the requested culture, and the container is not a Cmp type. A null
            // message makes the first test false and falls through to the switch.
            if (attr.Message?.StartsWith("{validator.", StringComparison.InvariantCulture) == false
                && ValidationMessageHelper.IsTheSameLocalCulture(attr, locCulture) && !typeof(Cmp).IsAssignableFrom(metadata.ContainerType))
            {
                return attr.Message;
            }

            switch (attributeName)
            {
                case "digits":
                    var digitsAttr = (DigitsAttribute)attr;
                    // With FractionalDigits 2, the fractional resource formatted with "2" is
                    // appended after a space as the third argument. With 0 the argument is empty.
                    var fractionalDigitsStr = digitsAttr.FractionalDigits > 0 ? " " + string.Format(Cult.Inv(), GetLocalSR("AttribFractionalDigits", langId), digitsAttr.FractionalDigits.ToStringInvariant()) : string.Empty;
                    digitsAttr.Message = string.Format(Cult.Inv(), GetLocalSR("AttribDigits", langId),
                                                metadata.DisplayName, digitsAttr.IntegerDigits.ToStringInvariant(), fractionalDigitsStr);
                    ValidationMessageHelper.SetRuleArgsMessage(digitsAttr, locCulture);
                    return digitsAttr.Message;
                case "length":
                    attr.Message = GetLocalSR("AttribStringLength", langId);
                    ValidationMessageHelper.SetRuleArgsMessage(attr, locCulture);
                    // A "length" rule whose attribute is not a LengthAttribute returns the
                    // localized template unformatted.
                    if (!(attr is LengthAttribute lengthAttr))
                    {
                        return attr.Message;
                    }

                    // StringLengthAttribute fills the template with the display name and the
                    // maximum length.
                    return
                        new StringLengthAttribute(lengthAttr.Max) { ErrorMessage = attr.Message }.FormatErrorMessage(
                            metadata.DisplayName);
                case "conditional":
                    // The helper's message is used when it exists; otherwise the message is the
                    // localized "required" text for the display name.
                    return !string.IsNullOrEmpty(ValidationMessageHelper.GetMessage(attr)) ? ValidationMessageHelper.GetMessage(attr)
                            : (new RequiredAttribute { ErrorMessage = GetLocalSR("AttribFieldIsRequired", langId) }).FormatErrorMessage(metadata.DisplayName);
                // All four null or empty checks share the single "required" message.
                case "notnullnotempty":
                case "notempty":
                case "notnull":
                case "required":
                    attr.Message = GetLocalSR("AttribFieldIsRequired", langId);
                    ValidationMessageHelper.SetRuleArgsMessage(attr, locCulture);
                    return new RequiredAttribute { ErrorMessage = attr.Message }.FormatErrorMessage(metadata.DisplayName);
                case "range":
                    attr.Message = GetLocalSR("AttribRange", langId);
                    ValidationMessageHelper.SetRuleArgsMessage(attr, locCulture);
                    if (!(attr is NHibernate.Validator.Constraints.RangeAttribute rangeAttr))
                    {
                        return attr.Message;
                    }

                    // Min and Max are cast to double so the DataAnnotations RangeAttribute can
                    // format the display name, minimum and maximum.
                    return
                        new System.ComponentModel.DataAnnotations.RangeAttribute((double)rangeAttr.Min, (double)rangeAttr.Max)
                        {
                            ErrorMessage = attr.Message,
                        }
                        .FormatErrorMessage(
                            metadata.DisplayName);
                case "pattern":
                    attr.Message = GetLocalSR("AttribRegularExpression", langId);
                    ValidationMessageHelper.SetRuleArgsMessage(attr, locCulture);
                    if (!(attr is PatternAttribute patternAttr))
                    {
                        return attr.Message;
                    }

                    return
                        new RegularExpressionAttribute(patternAttr.Regex) { ErrorMessage = attr.Message }.FormatErrorMessage(
                            metadata.DisplayName);
                default:
                    // Other rule types keep their current message, which may still be a
                    // "{validator." key, and only get the culture recorded.
                    ValidationMessageHelper.SetRuleArgsMessage(attr, locCulture);
                    return attr.Message;
            }
        }

        private static string GetLocalSR(string name, int culture)
        {
            // CultureInfo.GetCultureInfo(int) treats the number as an LCID and throws
            // CultureNotFoundException for an unknown one.
            return SR.Keys_SR.resourceManager.GetString(name, CultureInfo.GetCultureInfo(culture));
        }

        private static Type GetContainerType(ModelMetadata metadata)
        {
            var container = metadata.ContainerType;
            // Containers that IsNHibProxy reports as proxies are replaced by their base class;
            // other containers are mapped to their business-model type by ViewModelHelper.
            return container.IsNHibProxy() ? container.BaseType : ViewModelHelper.GetBusinessModelType(container);
        }
        #endregion
    }

    #endregion
}
