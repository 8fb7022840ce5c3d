/*
 * Binds an incoming file for editing, and adds a file type, a RegExp string and a last-modified
 * time on top of the IncomingFile entity. Initialize copies an entity into this instance and
 * MapToModel copies it back onto Owner, both through the shared mapper. The validator demands a
 * file type, and the profile decides which values cross in each direction. MapToModel writes onto
 * Owner, which Initialize does not set, so Owner must already be set to the target IncomingFile.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.Models.Validation;
using MiroLin.Web.ViewModels;
using System;

namespace BRADEREX.Administration.Web.Models.ExportImport
{

    [DisplayEntityName(nameof(MiroLin.Tech.BL.SR.EntityName_IncomingFile), typeof(MiroLin.Tech.BL.SR))]
    [DisplayResource(typeof(SR), typeof(MiroLin.Tech.BL.SR))]
    public class IncomingFileViewModel : IncomingFile, IViewModel<IncomingFile>, IViewModelWithAttachment
    {
        
        public string RegExp { get; set; }

        public AttachmentType FileType { get; set; }

        public virtual DateTime? LastModifiedDateTime { get; set; }

        public IEntity Owner { get; set; }
        public bool UseVMValidationOnModelBind { get; set; }
        public bool WithExtenders { get; set; }
        public void Initialize(IEntity entity)
        {
            // Maps onto this existing instance, so values the profile ignores, such as FileType,
            // keep whatever the view model already held.
            ViewModelHelper.Mapper.Map<IncomingFile, IncomingFileViewModel>(entity as IncomingFile, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map<IncomingFileViewModel, IncomingFile>(this, Owner as IncomingFile);
        }

        public bool Default { get; set; } = true;
    }

    public class IncomingFileViewModelValidator : ValidationDefEx<IncomingFileViewModel>
    {
        public IncomingFileViewModelValidator()
        {
            // FileType must not be null, and the rule carries the view-model-only validation tags.
            Define(x => x.FileType)
                .NotNullable()
                .WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);
        }
    }


    public class IncomingFileViewModelProfile : BaseViewModelProfile<IncomingFile, IncomingFileViewModel>
    {

        public IncomingFileViewModelProfile()
        {
            MapEntitytoVM
                .ForMember(dest => dest.FileType, conf => conf.Ignore())
                .ForMember(dest => dest.RegExp, conf => conf.Ignore())
                .ForMember(dest => dest.LastModifiedDateTime, conf => conf.MapFrom(e => e.FileStore.LastModifiedDateTime))
                .AfterMap((a, vm) =>
                {
                    // FileType is ignored by this map, so RegExp takes the extension of whatever
                    // FileType the view model already had, and stays null when FileType is null.
                    vm.RegExp = vm.FileType?.Extension;
                });
            MapVMtoEntity
                .BeforeMap((vm, bm) =>
                {
                    // The form's FileType replaces the store's type only when that type has Ver 0;
                    // a null store or type skips this step.
                    if (vm.FileStore?.Type?.Ver == 0)
                    {
                        vm.FileStore.Type = vm.FileType;
                    }
                    // The view model's time fills the store only when the store has none, so an
                    // existing store time is kept.
                    if (vm.FileStore != null && (vm.FileStore.LastModifiedDateTime == null && vm.LastModifiedDateTime != null))
                    {
                        vm.FileStore.LastModifiedDateTime = vm.LastModifiedDateTime;
                    }
                    // FileState is copied from the target entity onto the view model before
                    // mapping, so the entity keeps its own state rather than a posted one.
                    vm.FileState = bm.FileState;
                });
        }
    }

}
