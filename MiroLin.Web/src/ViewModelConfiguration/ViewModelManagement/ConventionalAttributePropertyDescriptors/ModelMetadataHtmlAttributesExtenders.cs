/*
 * Readers for the HTML attributes and addition type that HtmlAttributesAttribute.Process writes
 * into model metadata.
 */
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
  public static class ModelMetadataHtmlAttributesExtenders
  {
    /// <summary>
    /// Get HtmlAttributes data from ModelMetadata
    /// </summary>
    public static object GetHtmlAttributes(this ModelMetadata medatata)
    {
      if (medatata == null)
        throw new ArgumentNullException(nameof(medatata));

      object contentObj;
      // An absent key means no attribute was processed or its attributes were null; null is
      // returned then.
      if (!medatata.AdditionalValues.TryGetValue(HtmlAttributesAttribute.KEY, out contentObj))
        return null;

      return contentObj;
    }

    /// <summary>
    /// Get AdditionType data from ModelMetadata
    /// </summary>
    public static AdditionType GetHtmlAttributesAdditionType(this ModelMetadata medatata)
    {
      if (medatata == null)
        throw new ArgumentNullException(nameof(medatata));

      object contentObj;
      // Falls back to AddToExisting, the attribute's own default; the value was written as an int
      // and is unboxed back to the enum.
      if (!medatata.AdditionalValues.TryGetValue(HtmlAttributesAttribute.ADDITION_TYPE_KEY, out contentObj))
        return AdditionType.AddToExisting;

      return (AdditionType)contentObj;
    }
  }
}
