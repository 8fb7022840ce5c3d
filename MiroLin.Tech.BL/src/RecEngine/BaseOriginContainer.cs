using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.Validation;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Names the origin containers an origin instance may stand in (a container type or a base of it).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class OriginInstanceApplicabilityAttribute : Attribute
    {
        public OriginInstanceApplicabilityAttribute(Type containerType) { ContainerType = containerType; }
        public Type ContainerType { get; }
    }

    /// <summary>One origin a record can have (imported, created by hand, ...): an id and its caption.</summary>
    public abstract class BaseOriginInstance : IOriginInstance
    {
        public abstract byte Id { get; }
        public abstract string Display { get; }
        public override bool Equals(object obj) => obj is IOriginInstance o && o.Id == Id;
        public override int GetHashCode() => Id;
        public override string ToString() => Display;
    }

    public class ImportedOrigin : BaseOriginInstance
    {
        public override byte Id => 0;
        public override string Display => SR.StatementOrigin_Imported;
    }

    public class ManualCreatedOrigin : BaseOriginInstance
    {
        public override byte Id => 3;
        public override string Display => SR.StatementOrigin_ManualCreated;
    }

    /// <summary>Only the containers that add it (balance impacts) accept it.</summary>
    public class InitialOrCorrectionOrigin : BaseOriginInstance
    {
        public override byte Id => 5;
        public override string Display => SR.StatementOrigin_InitialOrCorrection;
    }

    /// <summary>
    /// The origin of a record, stored by its id; the instances it accepts are Imported, ManualCreated and those
    /// whose OriginInstanceApplicability names this container's type or a base of it.
    /// </summary>
    public abstract class BaseOriginContainer : IOrigin
    {
        protected BaseOriginContainer() { }
        protected BaseOriginContainer(byte id) { Id = id; }
        protected BaseOriginContainer(IOriginInstance origin) { Id = origin.Id; }

        public virtual byte Id { get; set; }

        [MiroLin.BL.SkipPropertyInMapping]
        public virtual string Description => CurrentInstance?.Display;

        [MiroLin.BL.SkipPropertyInMapping]
        public virtual IOriginInstance CurrentInstance => Values.FirstOrDefault(v => v.Id == Id);

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, ISet<IOriginInstance>> _values =
            new System.Collections.Concurrent.ConcurrentDictionary<Type, ISet<IOriginInstance>>();

        [MiroLin.BL.SkipPropertyInMapping]
        public virtual ISet<IOriginInstance> Values => _values.GetOrAdd(GetType(), _ => InitOriginInstances());

        protected virtual ISet<IOriginInstance> InitOriginInstances()
        {
            var res = new HashSet<IOriginInstance> { new ImportedOrigin(), new ManualCreatedOrigin() };
            var type = GetType();
            foreach (var t in MiroLin.BL.Model.GetAssemblyTypesToInspectDef(_ => true))
                if (typeof(BaseOriginInstance).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttributes(typeof(OriginInstanceApplicabilityAttribute), false)
                        .Cast<OriginInstanceApplicabilityAttribute>().Any(a => a.ContainerType.IsAssignableFrom(type)))
                    res.Add((IOriginInstance)Activator.CreateInstance(t));
            return res;
        }

        public static bool operator ==(BaseOriginContainer c, IOriginInstance i) => c?.Id == i?.Id;
        public static bool operator !=(BaseOriginContainer c, IOriginInstance i) => !(c == i);

        public override bool Equals(object obj) =>
            obj is BaseOriginContainer c ? c.GetType() == GetType() && c.Id == Id : obj is IOriginInstance i && i.Id == Id;

        public override int GetHashCode() => Id;

        public override string ToString() => Description;
    }

    /// <summary>The origin is stored as its id, in the column of the owning property.</summary>
    public abstract class BaseOriginNHibMap<T> : ComponentMapping<T> where T : BaseOriginContainer
    {
        protected BaseOriginNHibMap()
        {
            Property(x => x.Id);
        }
    }

    /// <summary>The origin must be one its container accepts.</summary>
    public abstract class BaseOriginValidator<T> : ValidationDefEx<T> where T : BaseOriginContainer
    {
        protected BaseOriginValidator()
        {
            ValidateInstance.By((origin, context) =>
            {
                if (origin.CurrentInstance != null)
                    return true;
                context.AddInvalid(origin.GetType().Name + ": " + origin.Id);
                return false;
            });
        }
    }
}
