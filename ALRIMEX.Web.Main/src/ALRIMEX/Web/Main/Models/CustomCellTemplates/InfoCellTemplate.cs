/*
 * Emits the client object for an info cell, registered under code "info". It combines the shared
 * condition, double-click and color scheme parts with the selected member, given both as a raw
 * value and as a formatted display string.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class InfoCellTemplate<T> : BaseCustomCellTemplate<T>
        where T : class
    {
        public override string GetCode()
        {
            return "info";
        }

        public override string GetLocalizedType()
        {
            return SR.InfoTemplate;
        }

        public override string GetClientSideTemplate(ICellData datai)
        {
            if (datai == null) throw new ArgumentNullException("datai");

            // Throws InvalidCastException for any other data type.
            var data = (InfoCellData<T>)datai;
            var memberName = StaticReflection.GetMemberName(data.Field);
            var fieldType = GetMemberType(data.Field);

            // value is unquoted client code. For example, member Amount of type decimal? yields
            // data.Amount with valueType "Decimal".
            return @"{
                          ""type"": ""info"",
                          ""condition"": " + GetCondition(data, false) + @",
                          ""dblClick"": " + GetDblClick(data, false) + @",
                          ""colorScheme"": " + GetColorSchemeJson(data) + @",
                          ""value"": data." + memberName + @",
                          ""displayValue"": utils.valueToFormattedString(data." + memberName + ", \"" + GetJsType(fieldType) + @"""),
                          ""valueType"": """ + GetJsType(fieldType) + @"""
                      }";
        }
    }
}
