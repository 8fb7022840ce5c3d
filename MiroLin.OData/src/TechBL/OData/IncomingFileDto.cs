using System;
using AutoMapper;
using MiroLin.OData.DTO;
using MiroLin.Tech.BL.ExportImport;

namespace MiroLin.Tech.BL.OData
{
    /// <summary>
    /// An imported file as the OData service shows it: its state and import counts, with the
    /// stored file's name instead of the file store itself.
    /// </summary>
    [DtoEntity(typeof(IncomingFile))]
    public class IncomingFileDto : IDtoEntity<long>
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public IncomingFileState FileState { get; set; }
        public DateTime CreationDateTime { get; set; }
        public long NumberOfEntitiesImported { get; set; }
        public long NumberOfEntitiesUpdated { get; set; }
        public long NumberOfEntitiesRejected { get; set; }
        public long NumberOfEntitiesIgnored { get; set; }
        public long NumberOfEntitiesDeleted { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class IncomingFileDtoProfile : Profile
    {
        public IncomingFileDtoProfile()
        {
            CreateMap<IncomingFile, IncomingFileDto>()
                .ForMember(dest => dest.FileName, cfg => cfg.MapFrom(src => src.FileStore.Name));
        }
    }
}
