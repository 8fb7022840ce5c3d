/*
 * AutoMapper profile base that maps an entity to a DTO holding the entity plus a dictionary of its
 * extenders and UDF values, and maps that DTO back into an entity-with-extenders. The forward map
 * reads preloaded extender and UDF lists from the mapping context items "extenders" and "udfs",
 * which ExtendersLoader fills; when those items are missing, the dictionary stays empty. The
 * reverse map rebuilds extenders and UDFs from the dictionary in AfterMap. Derived profiles can
 * extend the forward map through the exposed mapping expression.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.UDF;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.OData.DTO
{
    public abstract class DtoEntityWithExtendersProfile<TEntity, TId, TExtDto> : Profile
        where TEntity : class, IEntity<TId>
        where TId : System.IEquatable<TId>
        where TExtDto : DtoEntityWithExtenders<TEntity, TId>
    {
        protected DtoEntityWithExtendersProfile()
        {
            MapToDtoWithExtenders = CreateMap<TEntity, TExtDto>()
                .ForMember(dest => dest.Entity, cfg => cfg.MapFrom(src => src))
                .ForMember(dest => dest.ExtendersAndUdfs, cfg => cfg.MapFrom((src, e, d, context) =>
                {
                    var result = new Dictionary<string, object>();
                    var items = context.Items;
                    object loaded;
                    // The item must be a List<IEntity<TId>>; any other collection type fails the
                    // pattern match and is skipped without error.
                    if (items.TryGetValue("extenders", out loaded) && loaded is List<IEntity<TId>> extenders)
                    {
                        // Extenders share their owner's Id, so matching on Id picks this entity's
                        // extenders out of a batch loaded for many ids.
                        foreach (var extender in extenders.Where(x => x.Id.Equals(src.Id)))
                        {
                            // Keys are runtime type names, so Add throws if one entity has two
                            // extenders of the same type.
                            result.Add(extender.GetType().Name, extender);
                        }
                    }

                    if(items.TryGetValue("udfs", out loaded) && loaded is IEnumerable<IEntityUDFBase<TEntity, TId>> udfs)
                    {
                        foreach(var udf in udfs.Where(x => x.Owner.Id.Equals(src.Id)))
                        {
                            // UDF codes share the dictionary with extender type names, so a code
                            // equal to a type name throws on Add.
                            result.Add(udf.Code, udf.Value);
                        }
                    }

                    return result;
                }));

            CreateMap<TExtDto, EntityWithExtenders<TEntity, TId>>()
                .ForMember(dest => dest.Entity, cfg => cfg.MapFrom(src => src.Entity))
                .ForPath(dest => dest.Entity.Id, cfg => cfg.MapFrom(src => src.Id))
                .ForMember(dest => dest.MasterEntity, cfg => cfg.Ignore())
                .ForMember(dest => dest.Extenders, cfg => cfg.Ignore())
                .ForMember(dest => dest.UDFs, cfg => cfg.Ignore())
                .AfterMap((src, dest) =>
                {
                    if (src.ExtendersAndUdfs == null)
                    {
                        return;
                    }
                    foreach (var element in src.ExtendersAndUdfs)
                    {
                        // Extender values go into Extenders keyed by type, with Master and Id
                        // pointing at the mapped entity; every other value is set as a UDF by its
                        // key.
                        if (element.Value is IEntityExtender ex)
                        {
                            ex.Master = src.Entity;
                            ((IEntity<TId>)ex).Id = src.Id;
                            dest.Extenders.Add(ex.GetType(), ex);
                        }
                        else
                        {
                            dest.SetUDFByCode(element.Key, element.Value);
                        }
                    }
                });
        }

        public IMappingExpression<TEntity, TExtDto> MapToDtoWithExtenders { get; }
    }
}
