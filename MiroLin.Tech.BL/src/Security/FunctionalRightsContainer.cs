using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Declares the rights of one node of the rights tree. Right ids are "{ClassId of the container}_{right name}".
    /// </summary>
    public abstract class FunctionalRightsContainer : IFunctionalRightsContainer, IFunctionalRightsContainerWithEntity, IFunctionalRightsContainerOrdered
    {
        private static readonly ISimpleRight[] _none = new ISimpleRight[0];
        private static readonly ConcurrentDictionary<Type, FunctionalRightsContainer> _insts = new ConcurrentDictionary<Type, FunctionalRightsContainer>();
        private static readonly ConcurrentDictionary<(Type, Type), FunctionalRight> _rights = new ConcurrentDictionary<(Type, Type), FunctionalRight>();

        public abstract string NodeName { get; }
        public virtual Type ParentNode => null;
        public virtual IReadOnlyCollection<ISimpleRight> ManageByUserRights => _none;
        public virtual IReadOnlyCollection<ISimpleRight> AlwaysAllowedRights => _none;
        public virtual IReadOnlyCollection<ISimpleRight> AlwaysDeniedRights => _none;
        /// <summary>Rights that may be marked in a security (X-Eye) policy although their type is NotConditionable for it.</summary>
        public virtual IReadOnlyCollection<ISimpleRight> AlwaysConditionableRightsForSecPolicy => _none;
        public virtual IReadOnlyCollection<ISimpleRight> AlwaysConditionableRightsForX4YPolicy => _none;
        /// <summary>Names and descriptions this container shows for some of its rights instead of the rights' own.</summary>
        public virtual IReadOnlyCollection<OverridenRightDescription> OverridenRightsDescriptions => new OverridenRightDescription[0];

        public Type EntityType => GetEntityType(GetType());

        /// <summary>The rights the container declares, in a list.</summary>
        public IReadOnlyList<FunctionalRight> GetDeclaredRights() => GetFunctionalRights().ToList();

        /// <summary>The BaseRightsComparer&lt;this container&gt; declared beside the container, else the order by right value.</summary>
        public virtual IComparer<FunctionalRight> GetRightsComparer()
        {
            var baseType = typeof(BaseRightsComparer<>).MakeGenericType(GetType());
            var tp = GetType().Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract && baseType.IsAssignableFrom(t));
            return tp != null ? (IComparer<FunctionalRight>)Activator.CreateInstance(tp) : new ByValueComparer();
        }

        private sealed class ByValueComparer : BaseRightsComparer<FunctionalRightsContainer> { }

        public static IReadOnlyCollection<ISimpleRight> InitRightsCol(Func<IReadOnlyCollection<ISimpleRight>> baseRights, params ISimpleRight[] rights)
        {
            return (baseRights?.Invoke() ?? _none).Concat(rights).Distinct().ToArray();
        }

        public static FunctionalRightsContainer GeInstByType(Type containerType)
        {
            return _insts.GetOrAdd(containerType, t => (FunctionalRightsContainer)Activator.CreateInstance(t));
        }

        public static T GeInstByType<T>() where T : FunctionalRightsContainer => (T)GeInstByType(typeof(T));

        /// <summary>The container declared for an entity type (FunctionalRightsContainer&lt;TEntity&gt; subclasses), or null.</summary>
        public static FunctionalRightsContainer GetFunctionalRightsContainerForEntity(Type entityType)
        {
            var tp = ClassesByIdRegistry.IdByType.Keys.FirstOrDefault(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(FunctionalRightsContainer).IsAssignableFrom(t) && GetEntityType(t) == entityType);
            return tp == null ? null : GeInstByType(tp);
        }

        internal static Type GetEntityType(Type containerType)
        {
            var t = containerType;
            while (t.BaseType != null && t.BaseType != typeof(FunctionalRightsContainer)) t = t.BaseType;
            return t.IsGenericType ? t.GetGenericArguments()[0] : null;
        }

        public static string RightId(Type containerType, ISimpleRight right)
        {
            var cid = (ClassIdAttribute)Attribute.GetCustomAttribute(containerType, typeof(ClassIdAttribute));
            return (cid != null ? cid.Id.ToString("N") : containerType.FullName) + "_" + right.Name;
        }

        public static FunctionalRight FunctionalRightByType<T>(Type right, bool throwIfAbsent = true) where T : FunctionalRightsContainer
        {
            return FunctionalRightByType(typeof(T), right, throwIfAbsent);
        }

        public static FunctionalRight FunctionalRightByType(Type containerType, Type right, bool throwIfAbsent = true)
        {
            return _rights.GetOrAdd((containerType, right), k =>
            {
                var cnt = GeInstByType(k.Item1);
                FunctionalRightType rt;
                var sr = Find(cnt.AlwaysAllowedRights, k.Item2);
                if (sr != null) rt = FunctionalRightType.IsAlwaysAllowed;
                else if ((sr = Find(cnt.ManageByUserRights, k.Item2)) != null) rt = FunctionalRightType.IsManageByUser;
                else
                {
                    sr = Find(cnt.AlwaysDeniedRights, k.Item2);
                    if (sr == null && throwIfAbsent)
                        throw new ArgumentException($"Right {k.Item2.Name} is not declared by {k.Item1.Name}");
                    sr = sr ?? (ISimpleRight)Activator.CreateInstance(k.Item2);
                    rt = FunctionalRightType.IsAlwaysDenied;
                }
                return new FunctionalRight { Id = RightId(k.Item1, sr), SimpleRight = sr, RightsContainer = cnt, RightType = rt };
            });
        }

        /// <summary>A right already looked up by FunctionalRightByType, by its id; null for others.</summary>
        public static FunctionalRight FunctionalRightById(string id) => _rights.Values.FirstOrDefault(r => r.Id == id);

        private static ISimpleRight Find(IReadOnlyCollection<ISimpleRight> rights, Type right) => rights.FirstOrDefault(r => r.GetType() == right);

        /// <summary>Ids of the given rights of container T.</summary>
        public static IEnumerable<string> FunctionalRightExpressions2Ids<T>(params Type[] rights) where T : FunctionalRightsContainer
        {
            return rights.Select(r => FunctionalRightByType<T>(r, false).Id).ToList();
        }

        /// <summary>All rights the container declares.</summary>
        public virtual IEnumerable<FunctionalRight> GetFunctionalRights()
        {
            return AlwaysAllowedRights.Concat(ManageByUserRights).Concat(AlwaysDeniedRights).Distinct().Select(r => FunctionalRightByType(GetType(), r.GetType(), false));
        }
    }

    /// <summary>Container whose rights apply to the entity type TEntity.</summary>
    public abstract class FunctionalRightsContainer<TEntity> : FunctionalRightsContainer
    {
    }

    /// <summary>Rights that belong to no entity, among them the main rights other rights require.</summary>
    public class MainFunctionalRightsContainer : FunctionalRightsContainer<object>
    {
        public override string NodeName => SR.FunctionalRights;

        /// <summary>The main right that must also be granted for the given right: no right of these sources is tied to one.</summary>
        public static FunctionalRight GetMainFuncRightFor(FunctionalRight right) => null;
    }
}
