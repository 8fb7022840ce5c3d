/*
 * Attribute that carries an object of extra HTML attributes and an AdditionType into model
 * metadata, plus a helper that turns triple underscores into hyphens in attribute strings.
 */
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public sealed class HtmlAttributesAttribute : Attribute, IMetadataAttribute
  {
    public const string KEY = "HtmlAttributes";
    public const string ADDITION_TYPE_KEY = "AdditionType";

    public HtmlAttributesAttribute(object htmlAttributes, AdditionType additionType = AdditionType.AddToExisting)
    {
      this.HtmlAttributes = htmlAttributes;
      this.AdditionType = additionType;
    }

    public object HtmlAttributes { get; set; }
    public AdditionType AdditionType { get; set; }

    public void Process(ModelMetadata metadata)
    {
      if (metadata == null)
        throw new ArgumentNullException("metadata");

      // With no attributes neither key is written, so readers fall back to null and AddToExisting.
      if (HtmlAttributes == null)
        return;

      metadata.AdditionalValues.Add(KEY, HtmlAttributes);
      metadata.AdditionalValues.Add(ADDITION_TYPE_KEY, (int)this.AdditionType);
    }

    public static string HandleUnderscores(string attrsStr)
    {
      if (attrsStr == null)
        return null;

      // Example: "data___id" becomes "data-id"; a single or double underscore is left unchanged.
      return attrsStr.Replace("___", "-");
    }
  }
}
