/*
 * Extension and helper methods that convert between comma-separated strings, enum values and
 * entity collections for filter models, so enums can travel as numbers or names and entity sets as
 * id lists.
 */
namespace ALRIMEX.Web.Main.Models.SimpleGrid {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using MiroLin.BL;
    using MiroLin.Tools;

    public static class SimpleFilterModelHelper {
        public static string GetAllValuesAsStringParamFromEnum<TEnum>() where TEnum : struct, Enum {
            // Each value is converted to the enum's underlying type, so an enum with members 1 and
            // 2 gives "1,2" rather than member names.
            return string.Join(",", GetAllValuesFromEnum<TEnum>().Select(x => Convert.ChangeType(x, FastEnumUtility.FastEnum.GetUnderlyingType<TEnum>())));
        }

        public static ISet<TEnum> ParseStringToEnumArray<TEnum>(this string enumStr) where TEnum : struct, Enum {
            var result = new HashSet<TEnum>();
            if (!string.IsNullOrWhiteSpace(enumStr)) {
                // Parts are not trimmed; repeated values collapse in the set and a blank string
                // gives an empty set.
                enumStr.Split(',').ForEach(x => result.Add(FastEnumUtility.FastEnum.Parse<TEnum>(x)));
            }
            return result;
        }

        public static string ParseEnumToString<TEnum>(this TEnum enm) where TEnum : struct, Enum {
            return enm.ToStringEnumVal();
        }

        public static string ParseCollectionToString<TEnt>(this IEnumerable<TEnt> enteties) where TEnt : IEntity {
            return string.Join(",", enteties.Select(x => x.Id));
        }

        public static IReadOnlyCollection<TEnum> GetAllValuesFromEnum<TEnum>() where TEnum : struct, Enum {
            return FastEnumUtility.FastEnum.GetValues<TEnum>().ToArray();
        }

        public static void ParseModelPropToFilterCollectionProp<TEnt, TId>(string source, ISet<TEnt> destination)
            where TEnt : class, IEntity<TId> where TId : IEquatable<TId> {
            if (destination == null) {
                throw new ArgumentNullException("destination");
            }
            if (!string.IsNullOrWhiteSpace(source)) {
                foreach (var id in source.Split(',')) {
                    // The repository is resolved again for each id, and the proxies are added to
                    // what destination already holds without clearing it.
                    destination.Add(IocContainer.Get<IRepository<TEnt, TId>>().GetProxy((TId)TypeDescriptor.GetConverter(typeof(TId)).ConvertFromInvariantString(id)));
                }
            }
        }
    }
}
