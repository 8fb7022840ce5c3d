/*
 * Turns each TrxDirection value into UI choices. The injected converter supplies each caption, and
 * ToStringEnumVal supplies each value. GetDirectionEnumList builds MVC select items and marks the
 * item that matches the model's current value as selected. GetDirectionAsDataSource builds a
 * JavaScript array literal of text/value/type objects for a client-side data source. Both methods
 * walk the values in the order FastEnum returns them.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Direction
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;

    using MiroLin.BL.Direction;
    using MiroLin.Tools;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.ViewModelConfiguration.Metadata;

    using FastEnum = FastEnumUtility.FastEnum;
    using TrxDirection = BRADEREX.GeneralSetup.BL.TrxDirection;

    public class DirectionEnumHelper
    {
        /// <summary>
        /// Maps each direction's byte value to its caption; the constructor sets it once.
        /// </summary>
        protected IDirectionConverter DirectionConverter { get; }

        public DirectionEnumHelper(IDirectionConverter directionConverter)
        {
            this.DirectionConverter = directionConverter;
        }

        public List<SelectListItem> GetDirectionEnumList(
            HtmlHelper html,
            string propertyName)
        {
            if (html == null)
            {
                throw new ArgumentNullException(nameof(html));
            }

            var result = new List<SelectListItem>();
            // Reads the named property from the view's model metadata. If the property is missing
            // or its value is not a string, propValue is null.
            string propValue = html.ViewData.ModelMetadata.GetPropertyMetadata(propertyName, false)?.Model as string;

            foreach (var enumItem in FastEnum.GetValues<TrxDirection>())
            {
                // The enum value is cast to byte before it is passed to the converter.
                string caption = this.DirectionConverter.GetTrxDirectionEnumValue((byte)enumItem);
                // Selection compares the current value with ToStringEnumVal, ignoring case, the
                // same form as the posted Value below.
                bool selected = string.Equals(enumItem.ToStringEnumVal(), propValue, StringComparison.OrdinalIgnoreCase);

                result.Add(
                    new SelectListItem()
                        {
                            Text = caption,
                            Value = enumItem.ToStringEnumVal(),
                            Selected = selected
                        });
            }

            return result;
        }

        public string GetDirectionAsDataSource()
        {
            // The builder comes from a pool with an initial capacity of 512, and
            // GetStringAndRelease at the end hands it back.
            var sb = PooledStringBuilder.Get(512);
            sb.Append('[');

            foreach (var enumItem in FastEnum.GetValues<TrxDirection>())
            {
                string caption = this.DirectionConverter.GetTrxDirectionEnumValue((byte)enumItem);

                sb.Append('{')
                  .AddJsProperty("text", caption).Append(',')
                  .AddJsProperty("value", enumItem.ToStringEnumVal()).Append(',')
                  .AddJsProperty("type", "enum").Append("},");
            }

            // Drops the trailing comma after the last object. With no values the length is 1 (just
            // '['), so nothing is trimmed and the output is "[];".
            if (sb.Length > 1)
            {
                sb.Length -= 1;
            }

            // Two directions would give [{...},{...}]; with a closing semicolon.
            sb.Append("];");

            return sb.GetStringAndRelease();
        }
    }
}
