/*
 * Adds one shared option to any map whose destination implements IBRMEntity, and returns the same
 * expression so calls can chain.
 */
using AutoMapper;
using AlreDor.BL.BraderexEntitiesProxies;

namespace AlreDor.BL.Mapping
{
    public static class EntityAutoMapperExtension
    {
        public static IMappingExpression<TSource, TDestination> AddStandardMappingOptions<TSource, TDestination, TDestinationId>(this IMappingExpression<TSource, TDestination> mapper)
          where TDestination : IBRMEntity<TDestinationId>
        {
            // Ver is excluded from mapping, so mapping never assigns it.
            mapper
                .ForMember(dest => dest.Ver,
                        opt => opt.Ignore());

            return mapper;
        }
    }
}
