/*
 * Base for cell templates that turn cell data into a JSON-like object literal for the client grid.
 * Derived templates supply the code, the localized type and the template itself. They call the
 * helpers here to emit the shared parts: condition, double-click and color scheme, each written as
 * the literal null when absent. GetMemberType and GetJsType turn a field selector into the type
 * name that is written into the client template.
 */
using MiroLin.Tools;
using System;
using System.Linq.Expressions;
using System.Web.Helpers;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public abstract class BaseCustomCellTemplate<TModel> : ICustomCellTemplate<TModel> 
        where TModel : class
    {
        public abstract string GetCode();

        public abstract string GetLocalizedType();

        public abstract string GetClientSideTemplate(ICellData datai);


        private static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        private static Type GetNonNullableType(Type type)
        {
            if (IsNullableType(type))
            {
                return type.GetGenericArguments()[0];
            }

            return type;
        }

        /// <summary>
        /// Boxing a value-type member to object wraps the body in a Convert node, so the operand is
        /// unwrapped first. For example, x =&gt; x.Amount with Amount an int yields Int32. A body
        /// that is not a member access throws InvalidCastException.
        /// </summary>
        protected Type GetMemberType(Expression<Func<TModel, object>> field)
        {
            if (field == null)
                throw new ArgumentNullException("field");

            Expression expr = field.Body;
            if (expr is UnaryExpression)
                expr = ((UnaryExpression)expr).Operand; // get value of Object property

            return ((MemberExpression)expr).Type;
        }

        /// <summary>
        /// Strips Nullable, so int? and int both give "Int32"; the short CLR name is what the
        /// client receives.
        /// </summary>
        protected string GetJsType(Type t)
        {
            return GetNonNullableType(t).Name;
        }

        protected string GetColorSchemeJson(BaseCellData<TModel> data)
        {
            if (data == null) throw new ArgumentNullException("data");

            return data.ColorScheme != null
                ? data.ColorScheme.ToJson()
                : "null";
        }


        public string GetCondition(BaseCellData<TModel> data, bool server)
        {
            if (data == null) throw new ArgumentNullException("data");

            // Server-side rendering, or a cell with no client condition, emits the literal null.
            if (server || data.ClientCondition == null)
                return "null";

            // conditionFailData param is null
            if (data.ConditionFailData == null) throw new ArgumentNullException("data", "data.ConditionFailData is null");

            // The fail object is the fallback template's own output for the fail data. Because
            // that template calls GetCondition again, conditions can nest.
            return string.Format(@"{{
                    ""predicate"":{0},
                    ""fail"":{1}
                }}",
                                   data.ClientCondition.ToJson(),
                                   data.ConditionFail.GetClientSideTemplate(data.ConditionFailData));
        }

        
        public string GetDblClick(BaseCellData<TModel> data, bool a)
        {
            if (data == null) throw new ArgumentNullException("data");

            string dblClickStr = "null";

            if (data.DblClick != null)
            {
                // Link is JSON-encoded, and UsePost becomes lowercase true or false so it reads as
                // a JSON boolean.
                dblClickStr = @"{
                    ""url"": " + Json.Encode(data.DblClick.Link) + @",
                    ""usePost"":" + data.DblClick.UsePost.ToStringInvariant().ToLowerInvariant() + @"
                }";
            }

            return dblClickStr;
        }

    }
}
