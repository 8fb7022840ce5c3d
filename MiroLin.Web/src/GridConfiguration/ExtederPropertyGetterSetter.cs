using System;

namespace MiroLin.Web.GridConfiguration
{
    /// <summary>
    /// Класс для добавления экстредеров в гриды и редакторы.
    /// </summary>
    /// <typeparam name="TVm">View модель для экстедера (Создавать отдельна вм и наследоваться от внешней вм)</typeparam>
    public sealed class ExtederPropertyGetterSetter<TVm>
    {
        /// <summary>
        /// Code identifies the extender, and LocalizedName is its display name.
        /// </summary>
        public string Code { get; set; }
        public string LocalizedName { get; set; }
        /// <summary>
        /// The getter and setter move the extender value, as a string, to and from the view model.
        /// </summary>
        public Func<TVm, string> GetVmProp { get; set; }
        public Action<TVm, string> SetVmProp { get; set; }
    }
}
