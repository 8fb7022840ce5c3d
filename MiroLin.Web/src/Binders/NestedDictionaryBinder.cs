/*
 * Binds a SettingWithFileModel from form fields nested under the model name: each child key of the
 * prefix is parsed as a Guid, and each of its child keys as a long whose value is kept as a
 * string, giving Settings[guid][id]. The first posted ProductLogoImage file is attached when it
 * has content. Any failure, including an unparsable or duplicate key, adds an IncorrectDataFormat
 * model error and yields null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.Models;

namespace MiroLin.Web.Binders
{
    public class NestedDictionaryBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
                throw new ArgumentNullException(nameof(bindingContext));

            var prefix = bindingContext.ModelName;

            try
            {
                var result = new SettingWithFileModel { Settings = new Dictionary<Guid, Dictionary<long, string>>() };

                // Takes the provider itself when it is a FormValueProvider, otherwise the first
                // FormValueProvider in the collection.
                var form = (bindingContext.ValueProvider as FormValueProvider) ?? (bindingContext.ValueProvider as ValueProviderCollection).FirstOrDefault(k => k is FormValueProvider) as FormValueProvider;

                foreach (var elem in form.GetKeysFromPrefix(prefix))
                {
                    var settingsDict = new Dictionary<long, string>();

                    foreach (var id in (form.GetKeysFromPrefix(elem.Value)))
                    {
                        var settingStr = bindingContext.ValueProvider.GetValue(id.Value).AttemptedValue.Parse<string>();

                        settingsDict.Add(id.Key.Parse<long>(), settingStr);
                    }

                    result.Settings.Add(elem.Key.Parse<Guid>(), settingsDict);
                }

                var files = bindingContext?.ValueProvider?.GetValue("ProductLogoImage")?.RawValue as HttpPostedFileBase[];

                if (files != null)
                {
                    var file = files[0];

                    if (file?.ContentLength > 0)
                        result.ProductLogoImage = file;
                }

                // Stores the built object as the model state value for the prefix, with an empty
                // attempted value.
                bindingContext.ModelState.SetModelValue(prefix, new ValueProviderResult(result, "", CultureInfo.InvariantCulture));

                return result;
            }
            catch
            {
                bindingContext.ModelState.AddModelError(prefix, SR.IncorrectDataFormat);
            }

            return null;
        }
    }
}
