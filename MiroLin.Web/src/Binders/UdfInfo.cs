/*
 * Carries one posted UDF from BindUDFs to the entity: def id, version, code and value, plus the
 * owner id in the generic form. The static helper reads and sets UDF properties through reflection
 * by fixed names.
 */
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Web.Binders
{
	internal class EntityUdfInfo
    {
        private EntityUdfInfo()
        {
        }

        /// <summary>
        /// The def id is fixed here; because the parameterless constructor is private, this is the
        /// only constructor usable outside the class.
        /// </summary>
        public EntityUdfInfo(int defId) => DefId = defId;

        public int DefId { get; }

        public int Ver { get; set; }

        public string Code { get; set; }

        public object Value { get; set; }
    }

    internal class EntityUdfInfo<TOwnerId> : EntityUdfInfo
    {
        public EntityUdfInfo(int defId) : base(defId)
        {
        }

        /// <summary>
        /// Combines DefId and OwnrId. Setting it changes only OwnrId, since DefId has no setter.
        /// Example: setting (5, 42) leaves DefId as it was and sets OwnrId to 42.
        /// </summary>
        public ValueTuple<int, TOwnerId> Id { get => new ValueTuple<int, TOwnerId>(DefId, OwnrId); set => OwnrId = value.Item2; }

        public TOwnerId OwnrId { get; set; }
    }

    public static class EntityUDFHelper
    {
		public static int GetVersion([NotNull]IEntityUDF udf)
		{
			if (udf == null)
			{
				throw new ArgumentNullException(nameof(udf));
			}

			// The cast to int throws if the Ver property holds any other type.
			return (int)TypeReflection.GetPropertyOrRaise(udf.GetType(), GetVersionPropName(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(udf);
		}

		public static string GetIdPropName() => "Id";

		public static string GetVersionPropName() => "Ver";

        public static string GetValuePropName() => "Value";
		
		public static string GetCodePropName() => "Code";

		public static string GetDataTypePropName() => "DataType";
		
		public static string GetDecimalsPropName() => "Decimals";
		
		public static string GetLengthPropName() => "Length";

		public static string GetUDFsPropName()
		{
			return BasePropertyHelper.GetUDFsNameOfEntityWithExtenders();
		}

		/// <summary>
		/// Only the def id part of the value is used: the definition with that id is looked up and
		/// set on the UDF's Id, or null is set when none exists.
		/// </summary>
		public static void SetIdValue<TOwner, TOwnerId>([NotNull]IEntityUDF<TOwner> udf, ValueTuple<int, TOwnerId> value) where TOwner : IEntity<TOwnerId>
		{
            if (udf == null)
            {
                throw new ArgumentNullException(nameof(udf));
            }

            var repository = IocContainer.Get<IRepository<UDFDef, int>>();
            udf.Id.UDFDef = repository.Queryable.Where(def => def.Id == value.Item1).NCacheable().FirstOrDefault();
		}
		
		public static void SetValue(IEntityUDF udf, string propName, object value)
		{
            if (udf == null)
            {
                throw new ArgumentNullException(nameof(udf));
            }

			TypeReflection.GetPropertyOrRaise(udf.GetType(), propName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).SetValue(udf, value);
		}

        /// <summary>
        /// The index follows the set's enumeration order. An out-of-range index throws, and an item
        /// that is not an IEntityUDF yields null.
        /// </summary>
        public static IEntityUDF GetFromSet<TEntity, TId>(IEnumerable<IEntityUDFBase<TEntity, TId>> set, int index) where TEntity : IEntity<TId>
        {
            var array = set.ToArray();
            return array[index] as IEntityUDF;
        }
    }
}
