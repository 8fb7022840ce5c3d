/*
 * Builds the client-side definition of a grid cell that shows either an action button or a link,
 * picking the text source from the cell data's mode. The condition and double-click parts come
 * from the base class helpers, and the text is spliced in as raw script.
 */
using MiroLin.Tools;
using System;
using System.Web.Helpers;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class ButtonCellTemplate<T> : BaseCustomCellTemplate<T>
        where T: class
    {
        /// <summary>
        /// This code matches the type value written into the generated template.
        /// </summary>
        public override string GetCode()
        {
            return "cellAction";
        }

        public override string GetLocalizedType()
        {
            return SR.ButtonTemplate;
        }

        /// <summary>
        /// The result is a script object literal rather than strict JSON, because in Link mode the
        /// text is an unquoted expression; a Field selecting Name gives data.Name.
        /// </summary>
        public override string GetClientSideTemplate(ICellData datai)
        {
            if (datai == null) throw new ArgumentNullException("datai");

            // Throws InvalidCastException when given data of another cell type.
            var data = (ButtonCellData<T>)datai;
            string btnTemplate;


            switch (data.Mode)
            {
                case ButtonCellData<T>.BtnType.Btn:
                    // Button text is encoded as a JSON string literal.
                    btnTemplate = Json.Encode(data.StaticText);
                    break;

                case ButtonCellData<T>.BtnType.Link:
                    var memberName = StaticReflection.GetMemberName(data.Field);

                    // Link text is left as a bare client expression evaluated against the row, not
                    // a string.
                    btnTemplate = $"data.{memberName}";
                    break;

                default:
                    throw new ArgumentException("datai.Mode not supported", "datai");
            }

            // A missing BtnAction or Href becomes a literal null, and Href is invoked here on each
            // call.
            return @"{
      ""type"": ""cellAction"",
      ""condition"": " + GetCondition(data, false) + @",
      ""dblClick"": " + GetDblClick(data, false) + @",
      ""mode"": " + data.Mode.ToStringEnumVal() + @",
      ""text"": " + btnTemplate + @",
      ""btnAction"": " + (data.BtnAction?.ToJson() ?? "null") + @",
      ""href"": " + (data.Href == null ? "null" : Json.Encode(data.Href())) + @"
  }";
        }


    }
}
