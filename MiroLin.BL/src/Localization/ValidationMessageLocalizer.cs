/*
 * Turns validation error codes such as notNull or range into messages for the user, and an unknown
 * code gives null. When calculated is true, it returns a serialized CalculatedLocalizedString: the
 * resource key plus the property path and entity type as named placeholders, to be resolved later.
 * Otherwise it reads the resource text at once and puts the entity and property captions into its
 * [EntityName] and [PropertyName] markers.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MiroLin.BL.Localization
{
  public class ValidationMessageLocalizer: IValidationMessageLocalizer
  {
    private const string ENTITY_NAME_TEMPLATE = "[EntityName]";
    private const string PROPERTY_NAME_TEMPLATE = "[PropertyName]";
    private readonly Regex _substitutions = new Regex(@"\[EntityName\]|\[PropertyName\]", RegexOptions.Compiled);
    /// <summary>
    /// Several codes share one key: notNullNotEmpty, notNull and notEmpty all map to
    /// ErrorFieldNotNullNotEmpty.
    /// </summary>
    private readonly Dictionary<string, string> _validationErrorCodesMapCol = new Dictionary<string, string>()
    {
      { "notNullNotEmpty", "ErrorFieldNotNullNotEmpty" },
      { "notNull", "ErrorFieldNotNullNotEmpty" },
      { "notEmpty", "ErrorFieldNotNullNotEmpty" },
      { "range", "ErrorInvalidValueOfRange" },
      { "index.Unique", "ErrorNonUniqueValue" },
      { "hasOneMain", "ErrorOnlyOneMain" },
      { "length", "ErrorMaxLength" },
    };

    public string GetLocalizedValidationMessage(string resource, Type entityType, string propertyName, bool calculated)
    { 
      if(calculated)
      {
        if(!_validationErrorCodesMapCol.ContainsKey(resource))
          return null;
        return new LocalizationHelper.CalculatedLocalizedString(typeof(SR), _validationErrorCodesMapCol[resource])
        {
          LocalizationParams = new List<LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam>()
          {
            new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(false, new PropertyPathInfo(entityType, propertyName))
            {
              NamedPlaceholder = PROPERTY_NAME_TEMPLATE
            },
            new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(entityType)
            {
              NamedPlaceholder = ENTITY_NAME_TEMPLATE
            }
          }
        }.Serialize();
      }

      string localizedMessage = _validationErrorCodesMapCol.ContainsKey(resource)
          ? SR.Keys_SR.GetString(_validationErrorCodesMapCol[resource])
          : null;
      // A missing or empty resource text is returned unchanged, so no caption lookup is done.
      if(string.IsNullOrEmpty(localizedMessage))
        return localizedMessage;

      //vvv Заменяем в сообщении шаблоны названий сущности и свойства:
      return InsertEntityPropertyNames(localizedMessage,
          LocalizationHelper.GetEntityCaption(entityType), LocalizationHelper.GetPropertyCaption(entityType, propertyName));
      //^^^
    }
    public string InsertEntityPropertyNames(string originalMessage, string entityName, string propName)
    {
      // Each match is replaced on its own. [EntityName] always becomes entityName, but
      // [PropertyName] becomes propName only when propName is non-empty and otherwise stays as
      // literal text. Example: "[PropertyName] of [EntityName]" with an empty propName and "Order"
      // gives "[PropertyName] of Order".
      return _substitutions.Replace(originalMessage,
        match => !ENTITY_NAME_TEMPLATE.Equals(match.Value, StringComparison.InvariantCulture)
            ? (string.IsNullOrEmpty(propName) || !PROPERTY_NAME_TEMPLATE.Equals(match.Value, StringComparison.InvariantCulture) ? match.Value : propName)
            : entityName);
    }
  }
}
