/*
 * Builds a calculated-column config with one column, EntityWarnings, that yields the stored
 * warning text for an entity. The constructor creates the column through the virtual
 * InitFieldsImpl. The properties the column reads depend on whether TEntity implements
 * IEntityWithWarnings. AllConfigs then exposes that column as a one-element list that is built
 * once and reused.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Warnings
{
    public class BaseEntityWithWarningsCalcFieldsConfig<TEntity, TId, TData> : BaseCalcFieldsConfig<TEntity, TId, TData>
        where TEntity : Entity<TId>
        where TId : IEquatable<TId>
        where TData : class, new()
    {
        private List<IEntityViewColumnConfig> _allConfigs;

        public IEntityViewColumnConfig EntityWarnings { get; set; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => GetAllConfigsImpl();

        /// <summary>
        /// The list is built on the first read and cached, so EntityWarnings must already be
        /// assigned by then; assigning EntityWarnings later does not change what AllConfigs
        /// returns.
        /// </summary>
        protected virtual IEnumerable<IEntityViewColumnConfig> GetAllConfigsImpl() 
        {
            if (_allConfigs == null)
            {
                return _allConfigs = new List<IEntityViewColumnConfig>() { EntityWarnings };
            }
            return _allConfigs;
        }


        public BaseEntityWithWarningsCalcFieldsConfig()
        {
            InitFields();
        }   

        private void InitFields()
        {
            InitFieldsImpl();
        }
        /// <summary>
        /// The constructor of this class calls this method, so an override in a derived class runs
        /// before that derived class's constructor body.
        /// </summary>
        protected virtual void InitFieldsImpl() 
        { 
            SubPropertyConfig<TEntity>[] endPropExpr;
            if(!typeof(TEntity).IsImplementInterface(typeof(IEntityWithWarnings)))
            {
                endPropExpr = new []
                    { new SubPropertyConfig<TEntity>(t => (object)t.Id, false) };
            }
            else
            {
                endPropExpr = new []
                    {
                        new SubPropertyConfig<TEntity>(t => t.Id, false),
                        new SubPropertyConfig<TEntity>(t => (t as IEntityWithWarnings).HasWarnings, false)
                    };
            }

            EntityWarnings = CalculatedColumnConfig<TEntity, TId, TData>.Create(
                endPropExpr
                , (trn, _) =>
            {
                // Without IEntityWithWarnings only the Id is read, so trn has one element and the
                // column is always empty. Otherwise trn[0] is the Id and trn[1] is the HasWarnings
                // flag, and the repository is queried only when the flag is true.
                if (trn.Length < 2 || !(bool) trn[1])
                {
                    return string.Empty;
                }
                // The id is passed as text, and a null result from the repository becomes an empty
                // string.
                return IocContainer.Get<IEntityWarningsRepository>().GetWarningsForEntityAsString(typeof(TEntity),trn[0].ToString()) ?? string.Empty;
            }
                , "EntityWarnings", SR.EntityName_EntityWarnings, typeof(string));
        }
    }
}
