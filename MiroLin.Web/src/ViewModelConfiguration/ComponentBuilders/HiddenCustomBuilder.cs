using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
  public class HiddenCustomBuilder
  {
    private readonly object _model;
    private ModelMetadata _metadata;

    protected HiddenCustomBuilder()
    {
    }

    public HiddenCustomBuilder(HtmlHelper helper, string forProperty)
    {
      Helper = helper;
      ForProperty = forProperty;
    }

    public HiddenCustomBuilder(HtmlHelper helper, string forProperty, object model)
    {
      Helper = helper;
      ForProperty = forProperty;
      _model = model;
    }

    public HiddenCustomBuilder(HtmlHelper helper, ModelMetadata metadata, string propertyName)
    {
      if (helper == null)
        throw new ArgumentNullException("helper");
      if (metadata == null)
        throw new ArgumentNullException("metadata");

      Helper = helper;
      _metadata = metadata;
      ForProperty = propertyName;
      _model = metadata.Model;
    }

    protected HtmlHelper Helper { get; private set; }
    protected string ForProperty { get; private set; }

    protected ModelMetadata Metadata
    {
      // Constructors that take no metadata resolve it lazily from the view's model metadata by
      // property name.
      get { return _metadata ?? (_metadata = Helper.ViewData.ModelMetadata.GetPropertyMetadata(ForProperty)); }
    }

    private string GetArrayHtml()
    {
      // An explicit model wins over the metadata's model. A null or empty array renders nothing.
      var array = (_model ?? _metadata.Model) as Array;
          if (array == null || array.Length == 0)
          {
            return string.Empty;
          }

          var sb = PooledStringBuilder.Get(512);
          for (int i = 0; i < array.Length; i++)
          {
            // Indexed names such as "Ids[0]" and "Ids[1]" let the MVC model binder rebuild the
            // array on post.
            sb.Append(Helper.Hidden(ForProperty + "[" + i.ToStringInvariant() + "]", array.GetValue(i)));
          }
          return PooledStringBuilder.GetStringAndRelease(sb);
    }

    // The model's declared or runtime type (a lazy proxy renders as the type it stands for).
    private bool IsUnrenderedObject(string value)
    {
      return value.Equals(this.Metadata.ModelType.ToString(), StringComparison.InvariantCultureIgnoreCase)
             || value.Equals(this.Metadata.GetRealModelType().ToString(), StringComparison.InvariantCultureIgnoreCase);
    }

    public MvcHtmlString ToHtml()
    {
      // Only array types emit per-element fields. Other values get one hidden field bound by name,
      // but an object that renders as its type name (an entity: the user's personal profile) is not
      // posted back, as for a disabled field, so the stored value stays.
      var html = this.Metadata.ModelType.IsArray 
                 ? GetArrayHtml() 
                 : IsUnrenderedObject(Helper.Value(ForProperty).ToString()) ? string.Empty : Helper.Hidden(ForProperty).ToHtmlString();

      return new MvcHtmlString(html);
    }
  }
}
