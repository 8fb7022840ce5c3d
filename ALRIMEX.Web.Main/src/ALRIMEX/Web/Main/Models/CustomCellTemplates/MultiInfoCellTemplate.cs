/*
 * Emits the client object for a multi-info cell under code "multipleInfo". It writes one
 * value/displayValue pair per selected field, in order, inside the shared condition and
 * double-click parts.
 */
using MiroLin.Tools;
using System;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class MultiInfoCellTemplate<T> : BaseCustomCellTemplate<T>
        where T : class
    {
        public override string GetCode()
        {
            return "multipleInfo";
        }

        public override string GetLocalizedType()
        {
            return SR.MultiInfoTemplate;
        }

        public override string GetClientSideTemplate(ICellData datai)
        {
            if (datai == null) throw new ArgumentNullException("datai");

            var data = (MultiInfoCellData<T>)datai;

            var sb = PooledStringBuilder.Get();

            sb.Append("[");
            var itemCounter = 0;
            foreach (var field in data.Fields)
            {
                // The member name is spliced into client code as data.Name, so it must work as a
                // client property name.
                var fieldStr = StaticReflection.GetMemberName(field);
                var fieldType = GetMemberType(field);

                sb.Append(
                        @"{
                        ""value"": data." + fieldStr + @",
                        ""displayValue"": utils.valueToFormattedString(data." + fieldStr + ", \"" + GetJsType(fieldType) + @""")
                    }");

                // A comma follows every field but the last, counted against Fields.Count; for
                // example, three fields get commas after the first two.
                if (itemCounter < data.Fields.Count - 1)
                {
                    sb.Append(",");
                }

                itemCounter++;
            }

            sb.Append("]");

            // No colorScheme property is written for this type.
            return @"{
                          ""type"": ""multipleInfo"",
                          ""condition"": " + GetCondition(data, false) + @",
                          ""dblClick"": " + GetDblClick(data, false) + @",
                          ""fields"": " + sb.GetStringAndRelease() + @"
                      }";
        }
    }
}
