/*
 * Binds DateTime values from a request value, trying in order: a value parseable as long taken as
 * ticks, a "UTC"-marked value in "dd-MM-yyyy hh:mm:ss tt", the edit format or the user's short
 * date (plus short time when the value contains a space), then a general parse. Ticks, general
 * parses and user-format values with a time are converted from user time to UTC unless the
 * property carries UTCDateTimeAttribute. When nothing parses, the current model is kept.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Web.Binders
{
    public class DateTimeModelBinder : DefaultModelBinder
    {
        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
                throw new ArgumentNullException(nameof(bindingContext));

            var attemptedValue = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

            var withoutTime = true;

            var modelMetadata = bindingContext.ModelMetadata;

            // Values not bound as a property are always converted; a property marked
            // UTCDateTimeAttribute keeps the parsed value.
            DateTime ToUTC(DateTime dt)
            {
                if (modelMetadata.PropertyName != null)
                {
                    var property = modelMetadata.ContainerType.GetPropertyOrRaise(modelMetadata.PropertyName);

                    if (property.IsDefined(typeof(BL.Localization.UTCDateTimeAttribute)))
                        return dt;
                }

                return BL.Localization.DateTimeHelper.FromUserToUTCDateTime(dt, false);
            }

            string dateTimeToParseFormat;

            if (!String.IsNullOrEmpty(modelMetadata.EditFormatString))
            {
                dateTimeToParseFormat = modelMetadata.EditFormatString;
            }

            else
            {
                dateTimeToParseFormat = UserCultureLocalizationHelper.ShortDateFormat;

                if (attemptedValue?.AttemptedValue.Contains(" ") == true)
                {
                    withoutTime = false;
                    dateTimeToParseFormat = dateTimeToParseFormat + " " + UserCultureLocalizationHelper.ShortTimeFormat;
                }
            }

            // Any value that parses as long, such as a bare number, is read as ticks before any
            // format is tried.
            if (long.TryParse(attemptedValue?.AttemptedValue, out var ticks))
                return ToUTC(new DateTime(ticks));

            if (!String.IsNullOrEmpty(dateTimeToParseFormat) && attemptedValue != null)
            {
                if (attemptedValue.AttemptedValue.Contains("UTC") && 
                    DateTime.TryParseExact(attemptedValue.AttemptedValue.Replace("UTC", "").Trim(), "dd-MM-yyyy hh:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out var myDate))
                {
                    // Returned as parsed, without the user-to-UTC conversion.
                    return myDate;
                }
               

                if (DateTime.TryParseExact(attemptedValue.AttemptedValue, dateTimeToParseFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out myDate))
                {
                    // With an edit format withoutTime stays true, so those values are never
                    // converted; with the user format, a value whose time is midnight is returned
                    // unconverted too.
                    withoutTime = withoutTime || myDate.TimeOfDay == TimeSpan.Zero;

                    return withoutTime ? myDate : ToUTC(myDate);
                }

                if (DateTime.TryParse(attemptedValue.AttemptedValue, out myDate))
                    return ToUTC(myDate);


                // Reached when no parse succeeds; the existing model value is returned and no
                // model error is added.
                return bindingContext.Model;
            }

            // Reached only when there is no value or the chosen format is empty.
            return base.BindModel(controllerContext, bindingContext);
        }
    }
}
