/*
 * Predefined view for entities implementing IEntityWithWarnings. It uses
 * BaseEntityWithWarningsCalcFieldsConfig as its calculated-field config and adds that config's
 * EntityWarnings column to the view parameters.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL.Warnings
{
    public class BasePredefinedViewWithWarnings<TEntity, TId, TViewParameters> :
        BasePredefinedView<TEntity, TViewParameters>
        where TViewParameters : EntityViewParameters, new()
        where TEntity : Entity<TId>, IEntityWithWarnings
        where TId : IEquatable<TId>
    {
        public BasePredefinedViewWithWarnings(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => SR.DetailViewWithWarnings;

        /// <summary>
        /// TViewParameters fills the TData slot here, so the cast in FillView matches only this
        /// exact closed generic type.
        /// </summary>
        protected override Type CalcFieldsConfigType => typeof(BaseEntityWithWarningsCalcFieldsConfig<TEntity, TId, TViewParameters>);
     
        /// <summary>
        /// The config is cast with "as", so a config of any other type reaches AddCalcColumn as
        /// null.
        /// </summary>
        protected override void FillView(TViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            
            // The warnings column of the calc-field config (CalcFieldsConfigType) is added.
            parametersView.AddCalcColumn(calcFieldsConfig as BaseEntityWithWarningsCalcFieldsConfig<TEntity, TId, TViewParameters>, c => c.EntityWarnings);
        }
    }
}
