/*
 * Gives access to one AutoMapper IMapper instance, GlobalMapper, for object-to-object mapping.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using AutoMapper;
using MiroLin.BL.Extensions;
using NHibernate;
using NHibernate.Metadata;
using NHibernate.Persister.Entity;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace MiroLin.BL
{
    public interface IMapperHelper
    {
        global::AutoMapper.IMapper GlobalMapper { get; }
    }
}
