/*
 * Picks the ICollectionHelper implementation for a collection whose element types are known only
 * at runtime. It then has GenericTools build the matching generic helper from the runtime type
 * arguments.
 */
namespace MiroLin.BL.NhibTune
{
    using MiroLin.Tools;
    using System.Collections.Generic;

    class CollectionHelperFabric
    {
        public static ICollectionHelper CollTModifier<TElement>(object coll)
        {
            return new CollTHelper<TElement>(coll);
        }

        public static ICollectionHelper DictTModifier<TKey, TElement>(object coll)
        {
            return new DictTHelper<TKey, TElement>(coll);
        }

        public static ICollectionHelper CreateModifier(object coll)
        {
            // Dictionaries are tested first because IDictionary<K,V> is also an
            // ICollection<KeyValuePair<K,V>> and would otherwise get the plain collection helper.
            // Key and value types come from the runtime type's own generic arguments, so
            // Dictionary<string, int> gives string and int. A null coll fails here with
            // NullReferenceException.
            if (GenericTools.IsImplementsGenericInterface(coll.GetType(), typeof(IDictionary<,>)))
            {
                var gtpKey = coll.GetType().GetGenericArguments()[0];
                var gtpValue = coll.GetType().GetGenericArguments()[1];
                return GenericTools.CallGenericStaticMethod<ICollectionHelper>(typeof(CollectionHelperFabric), () => DictTModifier<object, object>(coll), new[] { gtpKey, gtpValue }, new[] { coll });
            }
            if (GenericTools.IsImplementsGenericInterface(coll.GetType(), typeof(ICollection<>)))
            {
                var gtpKey = coll.GetType().GetGenericArguments()[0];
                return GenericTools.CallGenericStaticMethod<ICollectionHelper>(typeof (CollectionHelperFabric), () => CollTModifier<object>(coll), new[] { gtpKey }, new[] { coll });
            }
            throw new BLException("No collection modifier for specified type");
        }
    }
}
