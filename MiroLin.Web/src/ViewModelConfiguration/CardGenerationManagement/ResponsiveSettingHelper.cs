/*
 * Builds the Bootstrap class string for one column setting by reflecting over the setting's
 * properties that carry DisplayNameAttribute. It also advances the caller's running row width
 * through the ref parameter.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    public static class ResponsiveSettingHelper
    {
        public static string GetResponsiveSetting(ref int sum, BaseBootstrap bootstrapSettings)
        {

            if (bootstrapSettings == null)
                throw new ArgumentNullException(nameof(bootstrapSettings));

            List<string> responsiveSettingList = new List<string>();

            List<PropertyInfo> properties = bootstrapSettings.GetType().GetProperties()
                .Where(prop => Attribute.IsDefined(prop, typeof(DisplayNameAttribute))).ToList();

            foreach (PropertyInfo item in properties)
            {
                // Each class is the DisplayName text followed by the property's value, which must
                // be an int. For example, a DisplayName of "col-md-" with value 4 gives
                // "col-md-4".
                string responsiveSetting =
                    item.GetCustomAttributes(typeof(DisplayNameAttribute), false)
                        .Cast<DisplayNameAttribute>()
                        .First()
                        .DisplayName +
                    (int) item.GetValue(bootstrapSettings);

                responsiveSettingList.Add(responsiveSetting);
            }

            // Only the first matching property's value counts toward the row sum; with no matching
            // properties this index throws.
            sum += (int)properties[0].GetValue(bootstrapSettings);

            return string.Join(" ", responsiveSettingList);
        }
    }
}
