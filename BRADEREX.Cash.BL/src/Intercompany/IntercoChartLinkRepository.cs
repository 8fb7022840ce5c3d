/*
 * Persists intercompany chart links together with their currency pairs and the accounts those
 * pairs were built from. On save, it finds the stored pairs of the link that are no longer in the
 * entity's Pairs collection and collects the accounts of both their sides. It then saves the link,
 * deletes those pairs and then those accounts, all within one Ses.DoInTransaction call. Deleting a
 * link follows the same steps for every pair it holds. Import clears the id and resolves both
 * companies by code before updating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoChartLinkRepository : RepositorySecured<IntercoChartLink, long>
    {
        private readonly Lazy<IRepositoryExtended<IntercoAccount, long>> _accRepository;
        private readonly Lazy<IRepositoryExtended<IntercoChartLinkPair, long>> _pairsRepository;

        private IRepositoryExtended<IntercoAccount, long> AccRepository { get { return _accRepository.Value; } }
        private IRepositoryExtended<IntercoChartLinkPair, long> PairsRepository { get { return _pairsRepository.Value; } }

        public IntercoChartLinkRepository(Lazy<IRepositoryExtended<IntercoAccount, long>> accRepo, Lazy<IRepositoryExtended<IntercoChartLinkPair, long>> pairsRepo)
        {
            _accRepository = accRepo;
            _pairsRepository = pairsRepo;
        }

        protected override IntercoChartLink SaveOrUpdateImpl(IntercoChartLink entity)
        {
            IntercoChartLink result = null;
            Ses.DoInTransaction(() =>
            {
                var pairIds = entity.Pairs.Select(x => x.Id).ToList();
                var oldPairAccounts = new List<IntercoAccount>();
                // Pairs are read before the base save, while the stored data still holds the ones
                // dropped from entity.Pairs; a pair counts as dropped when its owner is this link
                // and its id is absent from the current list.
                var oldPairs = PairsRepository.Queryable.Where(x => x.Owner.Id == entity.Id && !pairIds.Contains(x.Id)).ToList();
                foreach (var op in oldPairs)
                {
                    oldPairAccounts.Add(op.From.GetIntercoAccount());
                    oldPairAccounts.Add(op.To.GetIntercoAccount());
                }
                // The link is saved first, then the dropped pairs are deleted, then their
                // accounts, so each pair is removed before the accounts it was read from.
                result = base.SaveOrUpdateImpl(entity);
                PairsRepository.Delete(oldPairs);
                AccRepository.Delete(oldPairAccounts);
            });
            return result;
        }

        public override IntercoChartLink Import(IntercoChartLink entity)
        {
            if (entity == null)
                return entity;
            var impCon = new ImportContext();
            // The id coming from the import source is cleared before the record is passed to
            // base.Update.
            entity.Id = 0;
            entity.From = impCon.ResolveEntity<Company>(entity.From, cc => cc.Code, true);
            entity.To = impCon.ResolveEntity<Company>(entity.To, cc => cc.Code, true);
            
            return base.Update(entity);
        }

        protected override void DoDelete(IntercoChartLink entity)
        {
            Ses.DoInTransaction(() =>
            {
                var pairAccounts = new List<IntercoAccount>();
                // Pairs are copied into a list before base.DoDelete runs, so the list still holds
                // them for the deletion that follows.
                var pairs = entity.Pairs.ToList();

                foreach (var item in entity.Pairs)
                {
                    pairAccounts.Add(item.From.GetIntercoAccount());
                    pairAccounts.Add(item.To.GetIntercoAccount());
                }

                base.DoDelete(entity);
                PairsRepository.Delete(pairs);
                AccRepository.Delete(pairAccounts);
            });
        }
    }
}
