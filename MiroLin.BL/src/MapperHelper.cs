using System;
using System.Linq;
using AutoMapper;
using AutoMapper.EquivalencyExpression;

namespace MiroLin.BL
{
    /// <summary>
    /// The shared mapper, configured once with the AutoMapper profiles of the inspected assemblies; collections
    /// of items with an EqualityComparison are updated in place. A configuration that failed (the first request aborted
    /// while it ran) is built again by the next caller.
    /// </summary>
    public class MapperHelper : IMapperHelper
    {
        private readonly Lazy<IMapper> _mapper = new Lazy<IMapper>(() =>
            new MapperConfiguration(cfg =>
            {
                cfg.AddCollectionMappers();
                // Generic profiles are bases of the entities' own profiles: only closed ones are added.
                foreach (var profile in Model.GetAssembliesToInspect().SelectMany(a => a.GetTypes())
                             .Where(t => typeof(Profile).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters))
                    cfg.AddProfile(profile);
            }).CreateMapper(), System.Threading.LazyThreadSafetyMode.PublicationOnly);

        public IMapper GlobalMapper => _mapper.Value;
    }
}
