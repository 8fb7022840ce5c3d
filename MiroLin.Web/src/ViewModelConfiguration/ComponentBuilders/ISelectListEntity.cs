/*
 * Select-list source: a name, an MVC SelectListItem list and an option label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public interface ISelectListEntity
    {
        string Name { get; set; }
        IList<SelectListItem> SelectList { get; }
        string OptionLabel { get; set; }
        /// <summary>
        /// The accessor maps two Types to an IEnumerable, handed in from outside the entity.
        /// </summary>
        void SetEntityListAccessor(Func<Type, Type, IEnumerable> accessor);
    }
}
