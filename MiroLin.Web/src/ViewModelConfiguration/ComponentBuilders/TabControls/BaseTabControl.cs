/*
 * Base for fluent tab builders, where T is the derived builder, so SelectedIndex can return it for
 * chaining. It holds the HtmlHelper, a control name set by the derived class, the selected index
 * and an element id that is built lazily.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders.TabControls
{
    public class BaseTabControl<T>
        where T : class
    {
        protected string ControlName;
        protected HtmlHelper HtmlHelper { get; set; }

        protected int selectedIndex { get; set; }

        private long _id = 0;
        private string _сontrolId;

        private BaseTabControl()
        {
        }

        public BaseTabControl(HtmlHelper htmlHelper)
        {
            HtmlHelper = htmlHelper;
        }

        protected long Id
        {
            get
            {
                if (_id == 0)
                    _id = Math.Abs(Guid.NewGuid().GetHashCode());
                return _id;
            }
        }

        protected string ControlId
        {
            get
            {
                // The id is built once, on first read, from ControlName and Id (for example
                // "tabs_12345"), so ControlName must be set before that first read; a value
                // assigned through the setter replaces it.
                return _сontrolId ?? (_сontrolId = ControlName + "_" + Id.ToStringInvariant());
            }
            set
            {
                _сontrolId = value;
            }
        }

        public T SelectedIndex(int index)
        {
            this.selectedIndex = index;
            return this as T;
        }
    }
}
