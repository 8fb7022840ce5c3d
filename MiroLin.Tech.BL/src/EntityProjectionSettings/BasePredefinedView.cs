using System;
using System.Reflection;
using MiroLin.Tech.BL.CalcFields;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>Id of a predefined view, unique among the views of its entity.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ViewApplicabilityAttribute : Attribute
    {
        public string Id { get; set; }
    }

    /// <summary>A view of TEntity defined in code: FillView adds its columns, sortings and groupings.</summary>
    public abstract class BasePredefinedView<TEntity, TViewParameters> : IBasePredefinedView
        where TViewParameters : BaseEntityViewParameters, new()
    {
        protected BasePredefinedView(string entityPathSuffix)
        {
            EntityPathSuffix = entityPathSuffix;
        }

        public string EntityPathSuffix { get; }

        /// <summary>The class's ViewApplicability id, 0 without one.</summary>
        public long Id => long.TryParse(GetType().GetCustomAttribute<ViewApplicabilityAttribute>()?.Id, out var id) ? id : 0;

        protected virtual string Code => typeof(TEntity).Name;
        protected virtual Type CalcFieldsConfigType => null;
        public virtual Type IndexModelType => null;

        /// <summary>The code prefixed with the view id, so two predefined views with the same caption stay apart.</summary>
        public virtual string GetPrefixedViewCode() => Id + "_" + Code;

        protected virtual void FillView(TViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
        }

        public virtual BaseEntityViewParameters GetView()
        {
            var view = new TViewParameters { Code = Code, EntityPath = typeof(TEntity).FullName, EntityPathSuffix = EntityPathSuffix, EntityName = typeof(TEntity).Name };
            FillView(view, CalcFieldsConfigType == null ? null : (ICalcFieldsConfig)Activator.CreateInstance(CalcFieldsConfigType));
            return view;
        }
    }
}
