/*
 * Defines FilterItem, a flat holder for one filter condition's operator, value, negation,
 * aggregate and order, plus an NHibernate Validator rule and an AutoMapper profile for it.
 */
using AutoMapper;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
   public class FilterItem
   {
      public bool InFilteringRow { get; set; }
      public MiroLin.BL.FilterOperator Operator { get; set; }
      public bool IsNot { get; set; }
      public string FilterValue { get; set; }
      public bool IsValueAnotherProp { get; set; }
      public string ColumnAliasForValue { get; set; }
      public bool HasAggregates { get; set; }
      public MiroLin.BL.AggregateFunction Aggregates { get; set; }
      public int Order { get; set; }
   }

   public class FilterItemValidator : NHibernate.Validator.Cfg.Loquacious.ValidationDef<FilterItem>
   {
      public FilterItemValidator()
      {
         // A FilterItem fails validation when FilterValue is null or empty.
         Define(x => x.FilterValue)
            .NotNullableAndNotEmpty();
      }
   }

   public class FilterItemMapper : Profile
   {
      public FilterItemMapper()
      {
         // A same-type map lets one FilterItem's properties be copied onto another instance.
         CreateMap<FilterItem, FilterItem>();
      }
   }
}
