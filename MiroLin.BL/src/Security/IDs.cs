/*
 * Stores an integer SByToken against an entity of type TEnt as a row with its own Int64 id, mapped
 * with NHibernate to the table named for TEnt plus "_SBY". The entity reference and token together
 * form the natural id, and the untyped ISByActual.Ent lets callers set the entity without knowing
 * TEnt.
 */
using System;

namespace MiroLin.BL.Security
{
    public class SByActual<TEnt, TId> : Entity<Int64>, ISByActual<TEnt>, ISByActual
        where TEnt : Entity<TId> where TId: IEquatable<TId>
    {
        public virtual TEnt Ent { get; set; }
        object ISByActual.Ent
        {
            get
            {
                return Ent;
            }

            set
            {
                // The cast throws InvalidCastException when value is not a TEnt; a null value is
                // stored as a null reference.
                Ent = (TEnt)value;
            }
        }
        public virtual int SByToken { get; set; }
    }

    public class SByActualNhibMap<T, TEnt, TId> : NHibernate.Mapping.ByCode.Conformist.ClassMapping<T>
        where T : SByActual<TEnt,TId> where TEnt : Entity<TId> where TId : IEquatable<TId>
    {
        public SByActualNhibMap(string keyColName = null)
		{
            MappingConvention.TableName(this, MappingConvention.TableNameByEntityNoPrefix(typeof(TEnt)) + "_SBY");
            Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });

            NaturalId(m =>
            {
                m.ManyToOne(m1 => m1.Ent, m2 =>
                {
                    m2.NotNullable(true);
                    // Without a column name, the mapper's default column naming is used for the
                    // entity key.
                    if (!string.IsNullOrEmpty(keyColName))
                    {
                        m2.Column(keyColName);
                    }
                });
                m.Property(m1 => m1.SByToken);
            });
        }
    }
}
