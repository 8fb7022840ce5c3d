using System;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Отмечает контроллер как имеющий возможность принимать данные от Telerik Grid
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class GridActionAttribute : System.Attribute
    {
        /// <summary>
        /// Если true - GridModelBinderAttribute будет работать
        /// </summary>
        public bool EnableCustomBinding { get; set; }
    }
}
