using System;
using AutoMapper;
using AutoMapper.EquivalencyExpression;

namespace MiroLin.BL
{
    /// <summary>
    /// The shared mapper, configured once with the AutoMapper profiles of the inspected assemblies; collections
    /// of items with an EqualityComparison are updated in place.
    /// </summary>
    public class MapperHelper : IMapperHelper
    {
        private readonly Lazy<IMapper> _mapper = new Lazy<IMapper>(() =>
            new MapperConfiguration(cfg =>
            {
                cfg.AddCollectionMappers();
                cfg.AddMaps(Model.GetAssembliesToInspect());
            }).CreateMapper());

        public IMapper GlobalMapper => _mapper.Value;
    }
}
