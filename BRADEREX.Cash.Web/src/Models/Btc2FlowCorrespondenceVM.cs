using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using MiroLin.BL;
using MiroLin.Web.Automapper;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// View model of a statement-type-to-flow correspondence table: its rows split by correspondence type into two lists,
    /// the reconciliation-only rows (Correspondences1) and the generation rows (Correspondences2).
    /// </summary>
    public class Btc2FlowCorrespondenceVM : Btc2FlowCorrespondence, IViewModel<Btc2FlowCorrespondence>
    {
        public virtual ISet<Btc2FlowCorrespondenceRow> Correspondences1
        {
            get => GetRows(CorrespondenceType.Reconciliation);
            set => SetRows(CorrespondenceType.Reconciliation, value);
        }

        public virtual ISet<Btc2FlowCorrespondenceRow> Correspondences2
        {
            get => GetRows(CorrespondenceType.Generation);
            set => SetRows(CorrespondenceType.Generation, value);
        }

        private ISet<Btc2FlowCorrespondenceRow> GetRows(CorrespondenceType type) =>
            new HashSet<Btc2FlowCorrespondenceRow>(Correspondences.Where(r => r.CorrespondenceType == type));

        private void SetRows(CorrespondenceType type, IEnumerable<Btc2FlowCorrespondenceRow> rows)
        {
            foreach (var row in Correspondences.Where(r => r.CorrespondenceType == type).ToList())
                Correspondences.Remove(row);
            foreach (var row in rows ?? Enumerable.Empty<Btc2FlowCorrespondenceRow>())
            {
                row.CorrespondenceType = type;
                Correspondences.Add(row);
            }
        }

        public IEntity Owner { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as Btc2FlowCorrespondence, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as Btc2FlowCorrespondence);
        }

        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;
    }

    public class Btc2FlowCorrespondenceVMProfile : BaseViewModelProfile<Btc2FlowCorrespondence, Btc2FlowCorrespondenceVM>
    {
        public Btc2FlowCorrespondenceVMProfile()
        {
            // The two lists are views of Correspondences, which is mapped itself.
            MapEntitytoVM.ForMember(vm => vm.Correspondences1, opt => opt.Ignore())
                .ForMember(vm => vm.Correspondences2, opt => opt.Ignore());
            // Each row onto the stored row of its Id: the card's rows are the stored table's, which the binder evicted.
            MapVMtoEntity.ForMember(e => e.Correspondences, opt => opt.Ignore())
                .AfterMap((vm, e) => MapperExtensions.MapCmpPseudoOwned<Btc2FlowCorrespondenceRow, long, Btc2FlowCorrespondence>(IocContainer.Get<IMapperHelper>().GlobalMapper, vm.Correspondences, e.Correspondences));
            // A matched row keeps its own owner.
            CreateMap<Btc2FlowCorrespondenceRow, Btc2FlowCorrespondenceRow>().ForMember(e => e.Owner, opt => opt.Ignore());
        }
    }
}
