using System;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>
    /// Either a fixed-text button running a script, or a link whose text comes from a model field.
    /// </summary>
    public sealed class ButtonCellData<T> : BaseCellData<T>
        where T : class
    {
        /// <summary>
        /// Numbered from 1 so a zero value matches neither mode.
        /// </summary>
        public enum BtnType { Btn = 1, Link = 2 };

        private ButtonCellData(BtnType type)
        {
            Mode = type;
        }

        public static ButtonCellData<T> Button(string btnText, ScriptInfo btnAction)
        {
            return new ButtonCellData<T>(BtnType.Btn) { StaticText = btnText, BtnAction = btnAction };
        }

        /// <summary>
        /// Href is a delegate, so the URL is computed each time the template is rendered.
        /// </summary>
        public static ButtonCellData<T> Link(Expression<Func<T, object>> field, Func<string> href)
        {
            return new ButtonCellData<T>(BtnType.Link) { Href = href, Field = field };
        }

        /// <summary>
        /// Отображаемый текст для кнопки
        /// </summary>
        public string StaticText { get; private set; }

        /// <summary>
        /// Действие на клик по кнопке или цепочка действий
        /// </summary>
        public ScriptInfo BtnAction { get; private set; }

        /// <summary>
        /// Поле для отображения
        /// </summary>
        public Expression<Func<T, object>> Field { get;  private set; }

        /// <summary>
        /// задать строкой ссылку
        /// </summary>
        public Func<string> Href { get; private set; }


        public BtnType Mode { get; }
    }
}
