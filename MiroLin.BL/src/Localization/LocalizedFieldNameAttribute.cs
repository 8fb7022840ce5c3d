using System;
using System.Reflection;

namespace MiroLin.BL.Localization
{
    /// <summary>
    /// Атрибут, позволяющий сделать локализацию названия свойства в интерфейсе.
    /// Вместо простого текста, указывается ссылка на соответствующий ресурс
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class LocalizedFieldNameAttribute : Attribute
    {
        #region private fields
        private readonly string _value;
        private readonly Type _resType;
        #endregion
        #region constructors

        public LocalizedFieldNameAttribute(string localizationKey)
            : this(localizationKey, null)
        {
        }

        public LocalizedFieldNameAttribute(string localizationKey, Type resType)
        {
            _value = localizationKey;
            _resType = resType;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Имя свойства в "читаемом" виде
        /// </summary>
        public string LocalizedName
        {
            get
            {
                // Without a resource type the key itself is shown as the caption.
                if (_resType == null) return _value;
                
                PropertyInfo p = _resType.GetProperty(_value, BindingFlags.Public | BindingFlags.Static);
                // A key with no public static property on the resource type falls back to the key
                // text; a property whose value is null throws here.
                return p == null ? _value : p.GetValue(null).ToString();
            }
        }
      
        #endregion
    }
}
