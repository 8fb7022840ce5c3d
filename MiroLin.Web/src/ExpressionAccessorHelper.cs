using System;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace MiroLin.Web
{
    /// <summary>Controller action expressions and the URLs they name.</summary>
    public static class ExpressionAccessorHelper
    {
        public static Expression<Action<T>> GetExpression<T>(Expression<Action<T>> expression) => expression;

        /// <summary>"/area/controller/action?parameter=id", id given as the action's one parameter (without the area part when area is empty).</summary>
        public static string ControllerActionUrl<T>(this Expression<Action<T>> expression, string area, string id) =>
            TypeReflection.GetControllerActionUrl(expression, area, new object[] { id });
    }
}
