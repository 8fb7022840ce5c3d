/*
 * Defines the read-only ticket view model and its AutoMapper profile. XEyeTicketVM derives from
 * the XEyeTicket entity, and Initialize copies an entity into it through ViewModelHelper.Mapper.
 * The profile's entity-to-VM map builds an XEyeEntityDisplayModel with the entity links, merges
 * steps and their user actions by Id, and picks a visualization type by comparing audit revisions.
 * The VM-to-entity map throws.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using MiroLin.BL;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace BRADEREX.Administration.Web.ViewModels.XEyeProcess
{
    public class XEyeTicketVM : XEyeTicket,
        IViewModel<XEyeTicket>
    {
        public bool Default { get; set; } = true;

        public XEyeEntityDisplayModel EntityDisplayModel { get; set; }

        [Display(Name = nameof(SR.VisualizationType), ResourceType = typeof(SR))]
        public VizualizationType VizualizationType { get; set; }

        [Display(Name = "Right", ResourceType = typeof(MiroLin.Web.SR))]
        public string RightStr => Right.RightsContainer.NodeName + " - " + Right.SimpleRight.LocalizedName;

        public string TypeName => EntityType.Name;

        public IEntity Owner { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public bool WithExtenders { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as XEyeTicket, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as XEyeTicket);
        }
    }

    public class XEyeEntityDisplayModel
    {
        private readonly Type _entityType;
        private readonly string _entityId;

        /// <summary>
        /// Recomputed on each read. It is the detail-task link followed by the bare entity id, with
        /// no revision number.
        /// </summary>
        public string EntityDetailsLink => ControllerTools.GetDetailTaskLink(_entityType.FullName, "/") + _entityId;

        public string EntityEmbeddedDetailsLink { get; }

        public string ShadowCopyEmbeddedDetailsLink { get; }

        public bool IsSingleMode { get; }

        public XEyeEntityDisplayModel(Type entityType, string entityId, string shadowCopyId, long revisionNumber)
        {
            _entityType = entityType ?? throw new ArgumentNullException(nameof(entityType));
            _entityId = entityId ?? throw new ArgumentNullException(nameof(entityId));
            // A null or empty shadowCopyId means there is no shadow copy, and
            // ShadowCopyEmbeddedDetailsLink then stays null.
            IsSingleMode = string.IsNullOrEmpty(shadowCopyId);

            // This link always carries the revision: id "42" with revision 7 ends in
            // "42?revisionNumber=7".
            EntityEmbeddedDetailsLink = GetEmbeddedEntityCardLink(entityId, revisionNumber);
            if (IsSingleMode)
            {
                return;
            }

            ShadowCopyEmbeddedDetailsLink = GetEmbeddedEntityCardLink(shadowCopyId);
        }

        private string GetEmbeddedEntityCardLink(string entityId)
        {
            return ControllerTools.GetLink(_entityType.FullName, "/", "EmbeddedDetails") + entityId;
        }

        private string GetEmbeddedEntityCardLink(string entityId, long revisionNumber)
        {
            return GetEmbeddedEntityCardLink(entityId) + "?revisionNumber=" + revisionNumber;
        }
    }

    public class XEyeTicketVMProfile : BaseViewModelProfile<XEyeTicket, XEyeTicketVM>
    {
        public XEyeTicketVMProfile()
        {
            MapEntitytoVM
                .ForMember(x => x.EntityDisplayModel, opt => opt.MapFrom(x =>
                        new XEyeEntityDisplayModel(x.EntityType, x.EntityId, x.ShadowCopyId, x.EntityRevisionNumber)))
                .ForMember(x => x.Steps, opt => opt.Ignore())
                .ForMember(x => x.VizualizationType, opt => opt.Ignore())
                .AfterMap((e, vm) =>
                {
                    // Steps is ignored in the member map and filled here, into the existing set or
                    // a new HashSet. The step map's Id comparison lets AutoMapper update, add or
                    // remove steps in place.
                    vm.Steps = vm.Steps ?? new System.Collections.Generic.HashSet<XEyeTicketStep>();
                    ViewModelHelper.Mapper.Map(e.Steps, vm.Steps);
                    foreach (var m in vm.Steps.SelectMany(x => x.UsersActions).Where(a => a.OnBehalfOf == null))
                    {
                        // A null OnBehalfOf is replaced with an empty User, so reading its members
                        // does not hit null.
                        m.OnBehalfOf = new MiroLin.Tech.BL.Users.User();
                    }
                    // If the current audit revision and the ticket's revision match (12 and 12),
                    // this gives EntityVersion. Any difference (12 and 10) gives ShadowCopy.
                    vm.VizualizationType = AuditHelper.GetEntityRevisionNumber(e.EntityType, e.GetEntityIdObj()) == e.EntityRevisionNumber
                        ? VizualizationType.EntityVersion
                        : VizualizationType.ShadowCopy;
                });
            MapVMtoEntity
                .BeforeMap((_, __) =>
                {
                    // Mapping a VM back to an entity through this profile always fails, which
                    // keeps the model read-only.
                    throw new InvalidOperationException("this action is not allowed for readOnly model");
                });

            CreateMap<XEyeTicketStep, XEyeTicketStep>()
                .ForMember(x => x.UsersActions, opt => opt.Ignore())
                .ForMember(e => e.Owner, opt => opt.Ignore())
                .AfterMap((from, to) =>
                {
                    // UsersActions is handled like Steps and matched by Id. Owner is ignored, so
                    // each copy keeps its own back-reference.
                    to.UsersActions = to.UsersActions ?? new System.Collections.Generic.HashSet<XEyeTicketStepUserAction>();
                    ViewModelHelper.Mapper.Map(from.UsersActions, to.UsersActions);
                })
                .EqualityComparison((s, t) => s.Id == t.Id);

            CreateMap<XEyeTicketStepUserAction, XEyeTicketStepUserAction>()
                .ForMember(e => e.Owner, opt => opt.Ignore())
                .EqualityComparison((s, t) => s.Id == t.Id);
        }
    }
}
