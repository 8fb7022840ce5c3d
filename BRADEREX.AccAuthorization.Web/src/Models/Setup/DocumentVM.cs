/*
 * Maps Document entities to DocumentVM and back through AutoMapper. The profile fills RegExp and
 * Type from the file store's attachment type; when that type comes out null, it loads the
 * attachment type named by Document.ATTACHMENT_TYPE instead. Initialize and MapToModel run these
 * maps through ViewModelHelper.Mapper, and MapToModel writes into Owner, so Owner must hold a
 * Document first.
 */
using AutoMapper;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Web;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    [DisplayEntityName(nameof(BRADEREX.AccAuthorization.BL.SR.Document), typeof(BRADEREX.AccAuthorization.BL.SR))]
    [ClassId("A6CBDE39-8F06-42BF-9392-1B9DEC2DADD1")]
    public class DocumentVM : Document, IViewModel<Document>, IViewModelWithAttachment
    {
        public string RegExp { get; set; }
        public AttachmentType Type { get; set; }
        public IEntity Owner { get; set; }

        public void Initialize(IEntity entity)
        {
            // Because of the as cast, an entity that is not a Document is passed to Map as null.
            ViewModelHelper.Mapper.Map(entity as Document, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as Document);
        }
        public bool Default { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
    }

    public class DocumentVMProfile : BaseViewModelProfile<Document, DocumentVM>
    {
        public DocumentVMProfile()
        {
            MapEntitytoVM.ForMember(
                    dest => dest.RegExp,
                    conf => conf.MapFrom(
                        src => src.FileStore.Type.Extension
                    )
                )
                .ForMember(
                    dest => dest.Type,
                    conf => conf.MapFrom(
                        src => src.FileStore.Type
                    )
                )
                .AfterMap(
                    (_, vm) =>
                    {
                        // The early return keeps a type that came with the file store, together
                        // with the extension already copied into RegExp.
                        if (vm.Type != null)
                            return;

                        // Single throws if no attachment type, or more than one, has this name.
                        vm.Type = IocContainer.Get<IRepository<AttachmentType, short>>()
                            .Queryable
                            .Single(x => x.Name == Document.ATTACHMENT_TYPE);
                        vm.RegExp = vm.Type.Extension;
                    }
                );
            MapVMtoEntity.BeforeMap((vm, _) =>
            {
                // The null-conditional chain makes the test false when FileStore or its Type is
                // null, so the assignment runs only when both exist and Ver equals 0.
                if (vm.FileStore?.Type?.Ver == 0)
                    vm.FileStore.Type = vm.Type;
            });
        }
    }
}
