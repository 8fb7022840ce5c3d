/*
 * A list entity that is also IFormattable and carries an untyped object Id.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public interface IListEntityEnum : IListEntity, IFormattable
    {
        object Id { get; set; }
    }
}
