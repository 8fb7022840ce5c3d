/*
 * Defines the letter view model, which extends the letter entity itself, and the AutoMapper
 * profile that moves data between the two. Initialize copies an entity into the view model and
 * MapToModel copies it back into Owner, so Owner must be set first. Both go through
 * ViewModelHelper.Mapper. Entity-to-view-model mapping fills Files and takes Delegators from the
 * first authorisation. The reverse direction merges Files by Id.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.Web.Automapper;
using MiroLin.Web.ViewModels;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
    public class AccAuthLetterVM : AccAuthLetter, IViewModel<AccAuthLetter>, IViewModel
    {
        public bool UseVMValidationOnModelBind { get; set; }

        public bool Default
        {
            get; set;
        } = true;

        public bool WithExtenders { get; set; } = true;

        public IEntity Owner { get; set; }

        /// <summary>
        /// Created lazily, so the getter returns an empty set rather than null. This holds even
        /// after null is assigned, because the next read creates a fresh set.
        /// </summary>
        private ISet<Employee2Auth> _delegators;
        public virtual ISet<Employee2Auth> Delegators
        {
            get
            {
                return this._delegators ?? (this._delegators = new HashSet<Employee2Auth>());
            }
            set
            {
                this._delegators = value;
            }
        }

        public void Initialize(IEntity entity)
        {
            // The entity is cast with as, so only AccAuthLetter instances carry data into this
            // view model.
            ViewModelHelper.Mapper.Map(entity as AccAuthLetter, this);
        }

        public void MapToModel()
        {
            // Writes back into Owner as an AccAuthLetter, so Owner must be set to one before this
            // is called.
            ViewModelHelper.Mapper.Map(this, Owner as AccAuthLetter);
        }
    }

    public class AccAuthLetterVMProfile : BaseViewModelProfile<AccAuthLetter, long, AccAuthLetterVM>
    {
        public AccAuthLetterVMProfile() : base()
        {
            this.MapEntitytoVM
                .ForMember(vm => vm.Delegators, opt => opt.Ignore())
                .AfterMap((e, vm) =>
                {
                    ViewModelHelper.Mapper.Map(e.Files, vm.Files);

                    // Only the first authorisation is consulted. With none, or one that is not
                    // AccAuth, Delegators stays the lazily created empty set. Otherwise the view
                    // model shares that authorisation's set reference, not a copy.
                    var aut = e.Authorisations.FirstOrDefault() as AccAuth;
                    if (aut != null)
                    {
                        vm.Delegators = aut.Delegators;
                    }
                });

            this.MapVMtoEntity
                .ForMember(m => m.Files, opt => opt.Ignore())
                .AfterMap((vm, e) =>
                {
                    var globalMapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

                    // Files are ignored by the member mapping above and merged here instead, using
                    // the global mapper resolved from the container.
                    MapperExtensions.MapCmpPseudoOwned<AccAuthLetterFileStore, long, AccAuthLetter>(globalMapper, vm.Files, e.Files);

                });
            // These self-maps match items by Id through EqualityComparison, so collection mapping
            // updates matching items instead of recreating them. Files and Owner are ignored to
            // avoid recursing through the letter–file relation.
            this.CreateMap<AccAuthLetter, AccAuthLetter>()
                .ForMember(m => m.Files, opt => opt.Ignore())
                .EqualityComparison((s, t) => (s.Id == t.Id));

            this.CreateMap<AccAuthLetterFileStore, AccAuthLetterFileStore>()
                .ForMember(m => m.Owner, opt => opt.Ignore())
                .EqualityComparison((s, t) => (s.Id == t.Id));
        }
    }
}
