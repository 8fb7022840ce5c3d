/*
 * Builds, for each kind of filter value, a map from operator name to its localized caption,
 * combining two shared operator groups (the five comparisons and the two null checks) with
 * operators specific to each kind.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
   // the operators the filter editor offers per kind of value
   public partial class FilterHelper
   {
      /// <summary>
      /// Equal plus the four ordered comparisons. Numbers and dates take the whole group, while
      /// text and choice values take only Equal from it.
      /// </summary>
      private static readonly FilterOperator[] _comparisons =
      {
         FilterOperator.Equal, FilterOperator.LessThan, FilterOperator.LessThanOrEqual, FilterOperator.GreaterThan, FilterOperator.GreaterThanOrEqual
      };

      /// <summary>
      /// Appended to every value kind except collection, which offers Exists alone.
      /// </summary>
      private static readonly FilterOperator[] _nullChecks = { FilterOperator.Null, FilterOperator.NotNull };

      /// <summary>
      /// For each kind of filter value (as GetFilterValueType names it), its operators by name with
      /// their captions, in the order the editor lists them.
      /// </summary>
      protected static IDictionary<string, IReadOnlyDictionary<string, string>> GetBaseFilterOperatorsByType()
      {
         // Keys come from ToStringEnum, so listing one operator twice in a group would make
         // ToDictionary throw.
         IReadOnlyDictionary<string, string> Captions(IEnumerable<FilterOperator> operators) =>
            operators.ToDictionary(o => o.ToStringEnum(), o => LocalizationHelper.GetEnumElementCaption(o));

         var text = Captions(new[] { FilterOperator.Equal, FilterOperator.Contains, FilterOperator.DoesNotContain, FilterOperator.Like, FilterOperator.In }.Concat(_nullChecks));
         // Eight entries: the five comparisons, then In, then Null and NotNull. The number and
         // decimal keys point to this same dictionary instance, as do the three date kinds and the
         // four choice kinds below.
         var numbers = Captions(_comparisons.Concat(new[] { FilterOperator.In }).Concat(_nullChecks));
         var dates = Captions(_comparisons.Concat(_nullChecks));
         var choices = Captions(new[] { FilterOperator.Equal, FilterOperator.In }.Concat(_nullChecks));

         return new Dictionary<string, IReadOnlyDictionary<string, string>>
         {
            ["string"] = text,
            ["number"] = numbers,
            ["decimal"] = numbers,
            ["date"] = dates,
            ["datetime"] = dates,
            ["rollingdate"] = dates,
            ["bool"] = Captions(new[] { FilterOperator.Equal }.Concat(_nullChecks)),
            ["enum"] = choices,
            ["lookup"] = choices,
            ["lookupById"] = choices,
            ["dropDownTree"] = choices,
            ["collection"] = Captions(new[] { FilterOperator.Exists })
         };
      }
   }
}
