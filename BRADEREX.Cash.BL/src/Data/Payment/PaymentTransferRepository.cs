/*
 * Repository for PaymentTransfer that keeps the linked Setup record in step with IsCreOccPrty. Get
 * and GetWithExtenders fill CreOccPrty from Setup once after loading. On save, the Setup is
 * deleted when the flag is off and handed to the base otherwise. On delete, the Setup is removed
 * before the entity. Cloning clears the DbFlBdCd data and carries CreOccPrty over.
 */
using System;
using Core = MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferRepository : PaymentTransferBaseRepository<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
    {
        protected override PaymentTransfer CloneImpl(PaymentTransfer entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            var cloned = base.CloneImpl(entity);

            // Clearing DbFlBdCd and its imported flag lets the next InitializeImpl derive DbFlBdCd
            // again from the transaction type.
            cloned.Properties.DbFlBdCd = null;
            cloned.Properties.DbFlBdCdIsImported = false;

            // The clone receives the same CreOccPrty object as the source, assigned by reference.
            if (cloned.IsCreOccPrty) cloned.CreOccPrty = entity.CreOccPrty;

            return cloned;
        }

        protected override void SaveTransactionSetupData(PaymentTransfer entity, Lazy<Core.IRepository<PaymentTransferBaseSetup, long>> setupRepo)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (setupRepo == null) throw new ArgumentNullException(nameof(setupRepo));

            //Если транзакция не соответствует шаблону, удаление связанного с ней setup
            if (!entity.IsCreOccPrty && entity.Setup != null)
            {
                setupRepo.Value.Delete(entity.Setup);
                // Dropping the reference stops the entity from pointing at the deleted record.
                entity.Setup = null;
            }
            else
            {
                base.SaveTransactionSetupData(entity, setupRepo);
            }
        }

        protected override void DeleteEntityImpl(PaymentTransfer entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            // The Setup is deleted through a repository taken from the container before the base
            // deletes the entity itself.
            if (entity.Setup != null) Core.IocContainer.Get<Core.IRepository<PaymentTransferBaseSetup, long>>().Delete(entity.Setup);

            base.DeleteEntityImpl(entity);
        }

        public static void MapOccationalCounterpartyWithAccount(PaymentTransfer entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (!entity.IsCreOccPrty) return;
            // IsInitialized stops a repeated load from mapping Setup into CreOccPrty again and
            // overwriting values already set on it.
            if (entity.CreOccPrty?.IsInitialized == true) return;

            // When CreOccPrty is null, an empty instance is created to receive the mapped Setup
            // values.
            entity.CreOccPrty = entity.CreOccPrty ?? new OccasionalCounterPartyWithAccount();

            Core.IocContainer.Get<Core.IMapperHelper>().GlobalMapper.Map(entity.Setup, entity.CreOccPrty);
            entity.CreOccPrty.IsInitialized = true;
        }

        public override Core.EntityWithExtenders<PaymentTransfer, long> GetWithExtenders(long id, Core.EagerLoadingMode eagerLoading = Core.EagerLoadingMode.None)
        {
            var result = base.GetWithExtenders(id, eagerLoading);
            if (result?.Entity != null) MapOccationalCounterpartyWithAccount(result.Entity);
            return result;
        }

        public override PaymentTransfer Get(long id, Core.EagerLoadingMode eagerLoading = Core.EagerLoadingMode.None)
        {
            var result = base.Get(id, eagerLoading);
            if (result != null) MapOccationalCounterpartyWithAccount(result);
            return result;
        }
    }
}
