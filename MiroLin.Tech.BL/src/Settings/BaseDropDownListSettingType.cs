using System.Collections;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>A setting value chosen from a drop-down list: the chosen item, its value and text, and the values offered.</summary>
    public abstract class BaseDropDownListSettingType<T>
    {
        protected BaseDropDownListSettingType(T item)
        {
            Item = item;
        }

        public T Item { get; }
        public abstract string Value { get; }
        public abstract string Text { get; }
        public abstract IEnumerable AllPossibleValues { get; }
    }
}
