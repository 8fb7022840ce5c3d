/*
 * Saves banking batches. An unsaved batch (Id 0) whose Number is blank or whitespace first gets a
 * number generated from code BB and pattern yyyyMMdd; batches that are already saved or already
 * numbered keep theirs.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BankingBatchRepository : RepositoryExtended<BankingBatch, long>
    {
        protected override BankingBatch SaveOrUpdateImpl(BankingBatch entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            if (entity.Id == 0L && string.IsNullOrWhiteSpace(entity.Number))
            {
                entity.Number = IocContainer.Get<IEntityEnumeratorBL>().GetEntityNumber<BankingBatch>(BankingBatch.NUM_CODE, "yyyyMMdd");
            }

            return base.SaveOrUpdateImpl(entity);
        }
    }
}
