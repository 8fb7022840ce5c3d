namespace BRADEREX.Reconciliation.Web.Models
{
    using MiroLin.BL;
    using MiroLin.BL.Localization;

    using MiroLin.Web.ViewModels;
    using System.Linq;

    [DisplayEntityName("BnkFileStatementLink2RecVm", typeof(SR))]
    public class BnkFileStatementLink2RecVm : Reconciliation.BL.Data.BnkFileStatementLink2Rec, IViewModel<Reconciliation.BL.Data.BnkFileStatementLink2Rec>
    {
        public void Initialize(IEntity entity)
        {
            if (entity == null)
            {
                throw new System.ArgumentNullException(nameof(entity));
            }

            // The direct cast throws InvalidCastException if the entity is not a
            // BnkFileStatementLink2Rec.
            var source = (Reconciliation.BL.Data.BnkFileStatementLink2Rec)entity;
            this.Id = source.Id;
            this.Ver = source.Ver;
            this.Master = source.Master;
            this.State = source.State;
            this.CreationDateTime = source.CreationDateTime;
            this.ModificationDateTime = source.ModificationDateTime;
            this.AccountRef = source.AccountRef;
            // The errors are copied one at a time into this model's own collection, so this view
            // model holds its own list rather than sharing the source's: their stored (serialized) texts localized, as the card shows them.
            source.ImportErrors.ToList().ForEach(er => this.ImportErrors.Add(Reconciliation.BL.Data.BnkFileStatementLink2RecImportError.Localized(er)));
            this.Run = source.Run;
        }

        /// <summary>
        /// This method has an empty body, so MapToModel writes nothing back to Owner.
        /// </summary>
        public void MapTo(IEntity entity)
        {
        }

        /// <summary>
        /// The setter ignores the value, so this property always reads true.
        /// </summary>
        public bool Default { get { return true; } set { } }

        public bool WithExtenders { get { return true; } set { } }

        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        public void MapToModel()
        {
            MapTo(this.Owner);
        }
    }
}
