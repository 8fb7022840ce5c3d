/*
 * Renders one card of user-defined fields. For each IEntityUDF in Model, taken in Def.Order, the
 * field type picks a value type: dictionary lookup, string, decimal, date, bool or a referenced
 * entity. It also builds an expression that yields a UDFViewModel for the field, and a callback
 * that sets metadata such as the lookup display, prefilter, multiline editing, required message
 * and display name. ViewModelFactory.GenerateHtmlForUdf then runs with a UDFViewModelConfigurator
 * closed over these types, and its render callback emits an editor or display template with an
 * indexed field prefix. The pieces are joined in a pooled string builder, and the
 * udfPropertyInputFormat script is registered.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.WebPages;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Web.Binders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.UDFs;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Model may contain any objects, but only the IEntityUDF items in it are rendered; the four
    /// type parameters close the configurator type built for each field.
    /// </summary>
    public class UDFsCardBuilder<TId, TDef, TOwner, TOwnerId> : IComponentBuilder
        where TId : UdfId<TDef, TOwner>
        where TDef : IUDFDef
        where TOwner : IEntity<TOwnerId>
    {
        public HtmlHelper Helper { get; }

        public bool IsForEdit { get; }

        public IEnumerable Model { get; }

        /// <summary>
        /// The templates receive this only when its runtime type is BatchPropertiesLayoutBuilder;
        /// see the additional data built below.
        /// </summary>
        public PropertiesLayoutBuilder PropertiesLayoutBuilder { get; set; }

        public UDFsCardBuilder(HtmlHelper helper, bool isForEdit, IEnumerable model, PropertiesLayoutBuilder propertiesLayoutBuilder = null)
        {
            Helper = helper;
            IsForEdit = isForEdit;
            Model = model;
            PropertiesLayoutBuilder = propertiesLayoutBuilder;
        }

        /// <summary>
        /// It creates UDFViewModel&lt;TDataType, TOwner, TOwnerId&gt; by reflection, with udf as
        /// the constructor argument. It returns a lambda that ignores its parameter and yields that
        /// instance, so EditorFor and DisplayFor render it as the model.
        /// </summary>
        public Expression<Func<object, object>> GetUdfModelExpression<TDataType>(IEntityUDF udf)
        {
            var udfStringVmConfigurator =
                Activator.CreateInstance(
                    typeof(UDFViewModel<TDataType, TOwner, TOwnerId>), udf) as IUDFViewModel<TDataType, TOwner, TOwnerId>;

            return (_ => udfStringVmConfigurator);
        }

        public MvcHtmlString ToHtml()
        {
            // A null Model returns empty markup before the script registration; an empty Model
            // skips the loop and also returns an empty string.
            if (Model == null)
            {
                return new MvcHtmlString(string.Empty);
            }

            // Counts the rendered fields and supplies the index in each field prefix; it advances
            // inside the render callback, so indices follow the Order sorting.
            var i = 0;
            // The pooled builder is released by GetStringAndRelease at the end of the method.
            var sb = PooledLargeStringBuilder.GetLazy(1024);
            // OfType drops items that are not IEntityUDF, and OrderBy sorts the rest by Def.Order
            // ascending.
            foreach (IEntityUDF udf in Model.AsQueryable().OfType<IEntityUDF>().OrderBy(udf => udf.Def.Order))
            {
                Type modelType;
                Expression<Func<object, object>> modelExpression;

                // The layout builder is matched by type name only, so a subclass of
                // BatchPropertiesLayoutBuilder is not passed on.
                var additionalData = new AdditionalUDFsViewData { fieldLength = udf.Def.UDFTp.Length, 
                                                                  PropertiesLayoutBuilder =  PropertiesLayoutBuilder?.GetType().Name == nameof(BatchPropertiesLayoutBuilder) ? PropertiesLayoutBuilder : null
                                                                };

                // This stays null for number, date, bool and unknown types, which then get only
                // the required check and display name in the callback below.
                Action<PropertyMetadataDescriptor> setValueProprties = null;

                // Dictionary-backed fields take precedence over DType. The lookup shows the
                // entry's Value, and the prefilter limits entries to those whose UdfTp.Id equals
                // this field's type id.
                if (udf.Def.UDFTp.ByDictionary)
                {
                    modelType = typeof(UDFDictionary);
                    modelExpression = GetUdfModelExpression<UDFDictionary>(udf);
                    setValueProprties =
                        desc =>
                        {
                            var pmDescriptor = ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor.SetLookupDisplayProperty(desc, new PropertyPathInfo((Expression<Func<UDFDictionary, string>>)(d => d.Value)));
                            EntityFilterParametersBuilder<UDFDictionary, long> prefilter = new EntityFilterParametersBuilder<UDFDictionary, long>();
                            prefilter.Add(entity => entity.UdfTp.Id, FilterOperator.Equal, udf.Def.UDFTp.Id.ToStringInvariant());
                            ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupPropertyPrefilterDescriptor.SetLookupPropertyFilters(pmDescriptor, prefilter);
                        };

                }
                else
                {
                    switch (udf.Def.UDFTp.DType)
                    {
                        case UDFDataType.String:
                            modelType = typeof(string);
                            modelExpression = GetUdfModelExpression<string>(udf);
                            // Multiline string fields are marked as MultilineText; other strings
                            // get a no-op so the callback is still set.
                            setValueProprties = udf.Def.UDFTp.MultiLine ? (desc =>
                                        ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DataTypePropertyDescriptor
                                                                            .SetDataType(desc, DataType.MultilineText))
                                : delegate (PropertyMetadataDescriptor a) { };
                            break;
                        case UDFDataType.Number:
                            modelType = typeof(decimal?);
                            modelExpression = GetUdfModelExpression<decimal?>(udf);
                            // The decimal places from the field type are passed to the template
                            // through the additional data.
                            additionalData.decimalsNumber = udf.Def.UDFTp.Decimals;
                            break;
                        case UDFDataType.DateTime:
                            modelType = typeof(DateTime?);
                            modelExpression = GetUdfModelExpression<DateTime?>(udf);
                            break;
                        case UDFDataType.Bool:
                            modelType = typeof(bool?);
                            modelExpression = GetUdfModelExpression<bool?>(udf);
                            break;
                        // For a reference field, the model type is the referenced entity type,
                        // which is known only at runtime. The generic method is therefore called
                        // through GenericTools with that type as its argument; the int in the
                        // expression only identifies the method.
                        case UDFDataType.Reference:
                            modelType = udf.Def.UDFTp.EntityType;
                            modelExpression = GenericTools.CallGenericMethod<UDFsCardBuilder<TId, TDef, TOwner, TOwnerId>, Expression<Func<object, object>>>(
                                        this,
                                        (Expression<Action>)(() =>
                                            this.GetUdfModelExpression<int>(
                                                (IEntityUDF)null)),
                                        new[] { udf.Def.UDFTp.EntityType },
                                        new object[] { udf });
                            // If the entity type has an EntityDisplayTextAttribute, the lookup
                            // uses its template and sub-paths; otherwise it shows the entity's Id
                            // through the "{0}" template.
                            var dispalyAttribute = TypeDescriptor.GetAttributes(modelType).OfType<EntityDisplayTextAttribute>().FirstOrDefault();
                            if (dispalyAttribute == null)
                            {
                                setValueProprties = desc => ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor
                                                                                                        .SetLookupDisplayProperty(desc, "{0}", new PropertyPathInfo(modelType, "Id"));
                            }
                            else
                            {
                                setValueProprties = desc => ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupDisplayPropertyDescriptor
                                                                                                    .SetLookupDisplayProperty(desc, dispalyAttribute.Template, dispalyAttribute.SubPropertyPaths);
                            }
                            break;
                        // Unrecognised data types are rendered as plain strings.
                        default:
                            modelType = typeof(string);
                            modelExpression = GetUdfModelExpression<string>(udf);
                            break;
                    }
                }

                // For example, a Number field gives UDFViewModelConfigurator<decimal?, TId, TDef,
                // TOwner, TOwnerId>.
                var viewModelType = typeof(UDFViewModelConfigurator<,,,,>).MakeGenericType(modelType, typeof(TId), typeof(TDef), typeof(TOwner), typeof(TOwnerId));

                // When ViewData already holds variation parameters, that same object is reused and
                // its UdfId and SetValueProperties are overwritten on each iteration.
                var udfVM = Helper.ViewContext.ViewData["VMVariationParameters"] as UDFViewModelVariationParameters;
                udfVM = udfVM ?? new UDFViewModelVariationParameters();

                IEntityUDF localUDF = udf;
                udfVM.UdfId = udf.Def.Id;
                // The type-specific setup runs first, then the required rule and the display name;
                // the display name is the field type's caption, falling back to the field's code.
                udfVM.SetValueProperties = pmDescriptor =>
                                                {
                                                    var def = udf.Def;
                                                    setValueProprties?.Invoke(pmDescriptor);

                                                    var displayName = localUDF.Def?.UDFTp?.Caption ?? localUDF.Code;

                                                    if (def.IsRequired)
                                                    {
                                                        // The localized not-null message is looked up by the
                                                        // first generic argument of the field's base type
                                                        // and by its code, and the "lbl:" marker is removed
                                                        // from the result.
                                                        var required = new ValidationMessageLocalizer()
                                                            .GetLocalizedValidationMessage("notNullNotEmpty",
                                                                                           localUDF.GetType().BaseType.GenericTypeArguments[0],
                                                                                           localUDF.Code, false)
                                                            .Replace("lbl:", "");

                                                        ViewModelManagement.MSDataAnnotationsPropertyDescriptors.RequiredPropertyDescriptor.SetRequired(pmDescriptor, true, false, required);
                                                    }
                                                    ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayNamePropertyDescriptor.SetDisplayName(pmDescriptor, displayName);
                        };

                ViewModelFactory.GenerateHtmlForUdf(
                    new ViewModelData { ViewModelType = viewModelType, VMvParams = udfVM },
                    delegate
                    {
                        additionalData.hidePrefix = true;
                        // Each field gets an indexed prefix, for example the third rendered field
                        // ends in "[2]", so posted values can bind back to the field collection by
                        // position.
                        additionalData.HtmlFieldPrefix = $"{EntityUDFHelper.GetUDFsPropName()}[{i++.ToStringInvariant()}]";
                        // The existing helper is used when it is already an HtmlHelper<object>;
                        // otherwise a new one is built on the same view context and view data
                        // container.
                        var htmlHelper = Helper as HtmlHelper<object> ?? new HtmlHelper<object>(Helper.ViewContext, Helper.ViewDataContainer);
                        MvcHtmlString editor;
                        // IsForEdit chooses between the editor and display forms of the same
                        // "CardWoTabbs" template.
                        if (IsForEdit)
                        {
                            editor = htmlHelper.EditorFor(modelExpression, "CardWoTabbs", additionalData);
                        }
                        else
                        {
                            editor = htmlHelper.DisplayFor(modelExpression, "CardWoTabbs", additionalData);
                        }

                        sb.Value.Append(editor);
                    });
            }

            // The script is registered only once the loop has finished, and only when Model is not
            // null.
            var js = JavascriptHelper.Create(WebPageContext.Current);
            js.Std("udfPropertyInputFormat");
            return new MvcHtmlString(PooledLargeStringBuilder.GetStringAndRelease(sb));
        }
    }
}
