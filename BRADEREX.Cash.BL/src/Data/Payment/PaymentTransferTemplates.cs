/*
 * Templates that prefill PaymentTransfer entities. TemplateBase holds a code, a description, the
 * owning user and a default flag. TemplateBase<TEntity> converts between template and entity in
 * both directions through the global mapper, so the mapper configuration decides which values are
 * copied. PaymentTransferTemplate groups general info, participants and properties into components
 * that are created on first read.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;
using MiroLin.Tech.BL.EntityTemplates;
using MiroLin.Tech.BL.Users;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using Core = MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    #region templates

    [Core.Localization.DisplayResource(typeof(SR))]
    [Core.Localization.DisplayEntityName("TransactionGeneralInfo", typeof (SR))]
    public class PaymentTransferTemplateGeneralInfo : Core.Cmp
    {
        [Display(Name = "TrnCode", ResourceType = typeof(SR))]
        public virtual CashTransactionType Type { get; set; }

        public virtual string Description { get; set; }
    }

    public abstract class TemplateBase : EntityWithWarnAndXEye<int>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual User TemplateUser { get; set; }

        /// <summary>
        /// if the template Is used as default for user
        /// </summary>
        public virtual bool IsDefault { get; set; }
    }

    /// <summary>
    /// The template itself is keyed by int through EntityWithWarnAndXEye&lt;int&gt;, while the
    /// entities it produces must be reference types keyed by long.
    /// </summary>
    public abstract class TemplateBase<TEntity> : TemplateBase, IEntityTemplate<TEntity, long> where TEntity : class, IEntity<long>
    {
        public virtual TEntity GetEntityFromTemplate(TEntity entity)
        {
            // The template is the source and the passed entity is the destination, so the caller's
            // entity receives the template values and is what gets returned.
            return Core.IocContainer.Get<Core.IMapperHelper>().GlobalMapper.Map(this, entity);
        }

        public virtual IEntityTemplateBase<TEntity, long> GetTemplateFromEntity(TEntity entity)
        {
            // The direction is reversed here: this template is overwritten with the entity's
            // values and returned as the result.
            return Core.IocContainer.Get<Core.IMapperHelper>().GlobalMapper.Map(entity, this);
        }
    }

    [Core.Localization.DisplayResource(typeof(SR))]
    [Core.Localization.DisplayEntityName("PaymentTransferTemplate", typeof(SR))]
    [ClassId("84570308-8EE3-4D1B-A659-42A8B9404E1B")]
    [Core.EntityConfiguration.Attributes.LookupEntity(false)]
    [Core.EntityUsage.EntityCategory(typeof (MainDataCategoryCash), Core.EntityUsage.EntityUsage.AllPossible, false, 51)]
    public class PaymentTransferTemplate : TemplateBase<PaymentTransfer>, IBaseTransactionParticipants<PaymentTransferTemplateParticipants>
    {
        /// <summary>
        /// These backing fields stay null until the matching getter first runs.
        /// </summary>
        private PaymentTransferTemplateGeneralInfo _generalInfo;
        private PaymentTransferTemplateParticipants _participants;
        private PaymentTransferTemplateProperties _properties;

        #region Component

        public virtual PaymentTransferTemplateGeneralInfo GeneralInfo
        {
            // Each getter creates an empty component when its field is null, so a read never
            // returns null. Assigning null through the setter only resets the component, and the
            // next read replaces it with a new empty one.
            get { return _generalInfo ?? (_generalInfo = new PaymentTransferTemplateGeneralInfo()); }
            set { _generalInfo = value; }
        }

        public virtual PaymentTransferTemplateParticipants Participants
        {
            get { return _participants ?? (_participants = new PaymentTransferTemplateParticipants()); }
            set { _participants = value; }
        }

        public virtual PaymentTransferTemplateProperties Properties
        {
            get { return _properties ?? (_properties = new PaymentTransferTemplateProperties()); }
            set { _properties = value; }
        }

        #endregion
    }

    #endregion
}
