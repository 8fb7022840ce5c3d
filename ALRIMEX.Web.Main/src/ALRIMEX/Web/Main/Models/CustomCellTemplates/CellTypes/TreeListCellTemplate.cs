/*
 * Builds the client template for a tree-list cell that displays one model field, which
 * TreeListCellData supplies as a selector.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes
{
    public class TreeListCellData<T> : BaseCellData<T> where T : class
    {
        public TreeListCellData(Expression<Func<T, object>> field)
        {
            Field = field;
        }

        public Expression<Func<T, object>> Field { get; }
    }

    public class TreeListCellTemplate<T> : BaseCustomCellTemplate<T> where T : class
    {
        public override string GetCode() => "field";

        public override string GetLocalizedType() => SR.InfoTemplate;

        public override string GetClientSideTemplate(ICellData datai)
        {
            if (datai == null)
            {
                throw new ArgumentNullException(nameof(datai));
            }

            var data = (TreeListCellData<T>) datai;
            // The member name becomes the data property read on the client, and the member's type
            // chooses the JavaScript value type.
            var fieldName = data.Field.GetMemberName();
            var type = GetMemberType(data.Field);
            // Doubled braces and quotes in this verbatim interpolated string come out as single
            // ones, giving an object literal whose condition, value, display value and value type
            // all refer to the same field.
            return $@"{{
                          ""type"": ""field"",
                          ""condition"": {GetCondition(data, false)},
                          ""value"": data.{fieldName},
                          ""displayValue"": utils.valueToFormattedString(data.{fieldName}, ""{GetJsType(type)}""),
                          ""valueType"": ""{GetJsType(type)}""                      
                      }}";
        }
    }
}
