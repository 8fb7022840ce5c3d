/*
 * Defines a stored column layout made of ordered field rows, together with its NHibernate
 * mappings, validation, AutoMapper profile and repository. Concrete structures share the EU_ST
 * table and are told apart by a discriminator column. That column is filled from EntityPathSuffix,
 * which each subclass sets through the protected constructor of the generic type. Fields live in
 * EU_ST_FLDS as a cascaded one-to-many set. On save, the repository merges the client's column set
 * into the persisted one instead of replacing it. On clone, it copies the columns and resets their
 * ids so they are inserted as new rows.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using NHibernate;
using NHibernate.Envers;
using NHibernate.Mapping;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [DisplayResource(typeof(SR))]
    [ClassId("9B1E3469-FDF3-404E-8CD2-79510794FD98")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class EntityUnboundStructureField : EntityVersioned<long>
    {
        public virtual string PredefinedColCode { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual bool IsCustom { get; set; }
        public virtual string UserDefinedColType { get; set; }
        public virtual int Order { get; set; }
        /// <summary>
        /// Конфигурация для диаграмных настроек
        /// </summary>
        public virtual EntityUnboundStructureChartField ChartFieldConfig { get; set; }
        /// <summary>
        /// Конфигурация для инфо полей
        /// </summary>
        public virtual EntityUnboundStructureInfoField InfoFieldConfig { get; set; }
        public virtual bool IsHiden { get; set; }
        /// <summary>
        /// Factory for a field row. IsCustom stays false, IsHiden stays false, and no chart or info
        /// configuration is attached.
        /// </summary>
        public static EntityUnboundStructureField Create(int order, string code, string displayName = null)
        {
            return new EntityUnboundStructureField() { Order = order, PredefinedColCode = code, DisplayName = displayName };
        }
    }

    public class EntityUnboundStructureFieldNhibMap : ClassMapping<EntityUnboundStructureField>
    {
        public EntityUnboundStructureFieldNhibMap()
        {
            this.TableName("EU_ST_FLDS");

            this.BasePropName((e) => e.ChartFieldConfig, "CHRT_CFG");
            this.BasePropName((e) => e.InfoFieldConfig, "INF_CFG");
        }
    }

    [DisplayResource(typeof(SR))]
    [NonMapped]
    [MiroLin.Tools.NotInspectType]
    public abstract class EntityUnboundStructureBase : BaseEntityViewParameters
    {
        private ISet<EntityUnboundStructureField> _columns;
        /// <summary>
        /// The getter never returns null: a null backing set, including one assigned through the
        /// setter, is replaced by an empty HashSet on the next read.
        /// </summary>
        public virtual ISet<EntityUnboundStructureField> Columns
        {
            get
            {
                if (_columns == null)
                    _columns = new HashSet<EntityUnboundStructureField>();
                return _columns;
            }
            set { _columns = value; }
        }
    }

    public class EntityUnboundStructureBaseMap<T> : AutoMapper.Profile
        where T : EntityUnboundStructureBase
    {
        public EntityUnboundStructureBaseMap()
        {
            // Registers a same-type map for T, so one instance of the structure type can be mapped
            // onto another.
            CreateMap<T, T>();
        }
    }

    public class EntityUnboundStructureMap : EntityUnboundStructureBaseMap<EntityUnboundStructure>
    {
    }

    [ClassId("D1546E3C-3013-4637-B708-D04698E19AC2")]
    public class EntityUnboundStructure<TFRContainer> : EntityUnboundStructure
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// Returns the rights container resolved for TFRContainer, which ties private profiles of
        /// this structure to that container.
        /// </summary>
        public override FunctionalRightsContainer GetRightContainerForPrivateProfile()
        {
            return FunctionalRightsContainer.GeInstByType<TFRContainer>();
        }
        /// <summary>
        /// Subclasses must call this from their parameterless constructor. The NHibernate subclass
        /// map builds an instance through new() and reads EntityPathSuffix as its discriminator, so
        /// the suffix has to be set here. EntityPath takes the master type's full name: for
        /// example, a master type Ns.Order gives "Ns.Order".
        /// </summary>
        protected EntityUnboundStructure(string entityPathSuffix, Type masterEntity)
        {
            if (masterEntity == null)
                throw new ArgumentNullException("masterEntity");

            this.EntityPathSuffix = entityPathSuffix;
            this.EntityPath = masterEntity.FullName;
        }
    }

    [DisplayResource(typeof(SR))]
    [ClassId("D1546E3C-3013-4637-B708-D04698E19AC1")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class EntityUnboundStructure : EntityUnboundStructureBase
    {
    }

    public class EntityUnboundStructureNhibMap<TEntityStructure> : SubclassMapping<TEntityStructure>
        where TEntityStructure : EntityUnboundStructure, new()
    {
        public EntityUnboundStructureNhibMap()
        {
            // This instance is built only to read the suffix its constructor sets, so each
            // subclass needs its own suffix to be told apart.
            TEntityStructure pars = new TEntityStructure();
            DiscriminatorValue(pars.EntityPathSuffix);
        }
    }

    public class EntityUnboundStructureNhibMapBase<TEntityStructure> : ClassMapping<TEntityStructure>
        where TEntityStructure : EntityUnboundStructureBase, new()
    {
        protected EntityUnboundStructureNhibMapBase(string tableName)
        {
            this.TableName(tableName);

            this.Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });

            MappingConvention.ModuleRegisterToAuditEntity(typeof(TEntityStructure), false);

            this.Set(x => x.Columns,
                colmap =>
                {
                    // Inverse(false) makes the structure the owning side that writes the field
                    // link. DeleteOrphans deletes field rows taken out of the set, which the
                    // repository merge relies on when it drops columns.
                    colmap.Inverse(false);
                    colmap.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                },
                map =>
                {
                    map.OneToMany();
                });
        }
    }

    public class EntityUnboundStructureNhibMapBase : ClassMapping<EntityUnboundStructure>
    {
        public EntityUnboundStructureNhibMapBase()
        {
            this.TableName("EU_ST");

            this.Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });
            // EntityPathSuffix is not a mapped property. Its value reaches the database only as
            // the discriminator, stored in the nullable EntityPathSuffix column.
            this.NotMapped(x => x.EntityPathSuffix);
            this.Discriminator(dm =>
            {
                dm.NotNullable(false);
                dm.Column("EntityPathSuffix");
            });

            // Same owning, cascading one-to-many set as in the generic base mapping.
            this.Set(x => x.Columns,
                colmap =>
                {
                    colmap.Inverse(false);
                    colmap.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                },
                map =>
                {
                    map.OneToMany();
                });

            MappingConvention.ModuleRegisterToAuditEntity(typeof(EntityUnboundStructure), false);
        }
    }

    public class EntityUnboundStructureValidatorBase<TEntity> : BaseEntityProjectionSettingParametersValidator<TEntity>
        where TEntity : EntityUnboundStructureBase
    {
        public EntityUnboundStructureValidatorBase()
        {
            // A structure with no columns fails validation.
            this.Define((t) => t.Columns).NotEmpty();
        }
    }


    public class EntityUnboundStructureRepository : EntityUnboundStructureRepositoryBase<EntityUnboundStructure>
    {

    }

    public class EntityUnboundStructureRepositoryBase<TEntity> : EntityProjectionSettingsRepository<TEntity>
        where TEntity : EntityUnboundStructureBase, new()
    {
        protected override TEntity SaveOrUpdateImpl(TEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            //при вставке транзиентной сущности, не требуется никакой обработки Columns
            if (entity.IsTransient(this.Ses))
                return base.SaveOrUpdateImpl(entity);

            //в состоянии персистентности необходимо синхронизировать коллекцию Columns "осторожно"
            //т.е. не затирая все элементы, а догружая эту коллекцию в ту же сессиию, в которой проиходит вставка..иначе их будет 2 (сравнение  по Equal), а БД 1
            //беда 2-х экземпляров, например, что при их использоваии один architectureicon замещал другой, приводя к проблемам при сохранении
            TEntity dbEntity = IocContainer.Get<IRepository<TEntity, Int64>>().Get(entity.Id, EagerLoadingMode.CascadeDetails);

            // так как вложенная схема сущности имплицитна, то нужно обеспечить "ручное" сохранение вложенной схемы с клиента
            ISet<EntityUnboundStructureField> receivedColumns = entity.Columns;
            // From here on, entity.Columns is the loaded persistent set and receivedColumns holds
            // what the client sent.
            entity.Columns = dbEntity.Columns;

            //сначала удаления
            foreach (var item in entity.Columns.Where(t => receivedColumns.All(r => t.Id != r.Id)).ToList())
            {
                // The candidates were copied with ToList first, because removing from the set
                // while enumerating it would throw.
                entity.Columns.Remove(item);
            }

            //потом вставки\обновления
            foreach (var item in receivedColumns)
            {
                // Id 0 marks a field not yet saved, so it is added as is and saved through the
                // cascade. For example, with stored ids {1,2,3} and received {2,3,0}: field 1 was
                // removed above, fields 2 and 3 are updated below, and the new field is added
                // here.
                if (item.Id == 0)
                {
                    entity.Columns.Add(item);
                    continue;
                }
                // First throws if a received nonzero id is not in the stored set. Only IsCustom,
                // PredefinedColCode and Order are copied onto the stored field; the other received
                // values are not applied.
                EntityUnboundStructureField col = entity.Columns.First(t => t.Id == item.Id);
                col.IsCustom = item.IsCustom;
                col.PredefinedColCode = item.PredefinedColCode;
                col.Order = item.Order;
            }
            return base.SaveOrUpdateImpl(entity);
        }

        protected override TEntity CloneImpl(TEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            // The base clone is made first, and its Columns are then filled by mapping the
            // source's fields into it.
            TEntity clone = base.CloneImpl(entity);
            IMapperHelper mapper = IocContainer.Get<MiroLin.BL.IMapperHelper>();
            clone.Columns = mapper.GlobalMapper.Map(entity.Columns, clone.Columns);
            // Зануляем Id вложенных столбцов, иначе выдаст ошибку Duplicate key
            foreach (var item in clone.Columns)
            {
                item.Id = 0;
            }
            return clone;
        }
    }
}
