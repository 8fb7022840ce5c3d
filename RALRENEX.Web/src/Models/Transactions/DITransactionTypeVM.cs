/*
 * A view model that wraps a transaction type entity and copies its values in both directions
 * through the shared ViewModelHelper mapper. Initialize fills this object from an entity, and
 * MapToModel writes the edited values back into Owner. The profile keeps InitialFlow and
 * MaturityFlow out of the entity-to-view-model map, so Initialize leaves those two values as they
 * are.
 */
namespace RALRENEX.Web.Models.Transactions
{
    using AutoMapper;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Web.ViewModels;
    using Microsoft.Extensions.DependencyInjection;
    using BRADEREX.Cash.BL;
    using RALRENEX.BL.Setup.Transaction;
    using System;

    [DisplayEntityName("TransactionType", typeof(BRADEREX.Cash.BL.SR))]
    public class DITransactionTypeVM : DITransactionType, IViewModel<DITransactionType>
    {
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }



        public byte InitialFlow { get; set; }


        public byte MaturityFlow { get; set; }



        public void Initialize(IEntity entity)
        {
            // The "as" cast gives null when the entity is not a DITransactionType, and the mapper
            // then receives a null source.
            ViewModelHelper.Mapper.Map<DITransactionType, DITransactionTypeVM>(entity as DITransactionType, this);
        }
        

        public void MapToModel()
        {
            // Owner must be set before this call, because it is the object the values are written
            // into.
            ViewModelHelper.Mapper.Map(this, this.Owner as DITransactionType);

        }

        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;
    }



    public class DITransactionTypeVMProfile : BaseViewModelProfile<DITransactionType, Int32, DITransactionTypeVM>
    {
        public DITransactionTypeVMProfile()
        {
            // Ignore means AutoMapper leaves these destination members unchanged when an entity is
            // mapped onto the view model.
            MapEntitytoVM
                 .ForMember(dest => dest.InitialFlow, opts => opts.Ignore())
                 .ForMember(dest => dest.MaturityFlow, opts => opts.Ignore());
        }
    }
}
