using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  /// <summary>
  /// Marks an extender as mandatory, either as a fixed flag or by a condition evaluated at render
  /// time with the helper and model.
  /// </summary>
  public sealed class ExtenderMandatoryAttribute : ConditionalAttribute
  {
    public const string KEY = "ExtenderMandatory";

    protected override string AttributeName { get { return KEY; } }

    /// <summary>
    /// The property is mandatory or not.
    /// </summary>
    /// <param name="mandatory">The value use for mandtoray property.</param>
    public ExtenderMandatoryAttribute( bool mandatory ) : base( mandatory )
    {
    }

    public ExtenderMandatoryAttribute( Func<HtmlHelper, dynamic, bool> conditionFunc ) : base( conditionFunc )
    {
    }

    /// <summary>
    /// Tells whether the extender is mandatory or not.
    /// </summary>
    public static bool IsMandatory( HtmlHelper helper, ModelMetadata property )
    {
      // Reads the flag through the ConditionalAttribute base using the ExtenderMandatory key.
      return IsSet( helper, property, KEY );
    }
  }
}
