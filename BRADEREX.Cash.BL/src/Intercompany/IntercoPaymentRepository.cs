/*
 * Repository for intercompany payments: it builds a payment from a route of company Ids and an
 * optional list of virtual accounts, then resolves the payment's participants. CreatePayment fills
 * a new template, calls InitPayment and saves the payment through Update. InitPayment can also be
 * called alone to reset the participants from the stored route. Companies are loaded one at a time
 * through a lazily resolved company repository.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using Castle.Core;
using MiroLin.BL;
using MiroLin.Tech.BL;
using System;
using System.ComponentModel;
using System.Linq;

#nullable enable

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentRepository : TransactionCashFlowsGeneratorRepository<IntercoPayment, long>, IIntercoPaymentRepository
    {
        private readonly Lazy<IRepositoryExtended<Company, int>> _cmpRepo;

        private IRepositoryExtended<Company, int> CmpRepo => _cmpRepo.Value;

        public IntercoPaymentRepository(Lazy<IRepositoryExtended<Company, int>> cmpRepo)
        {
            _cmpRepo = cmpRepo;
        }

        public IntercoPayment CreatePayment(CashTransactionType type, string route, Currency ccy, decimal amount, string[] virtualAccs)
        {
            var p = CreateNewTemplate();
            p.GeneralInfo.Type = type;

            p.Properties.Route = route;
            // The virtual accounts are joined with ';', which InitPayment splits on along with
            // ','. Their order must follow the links of the route.
            p.Properties.VirtualRoute = string.Join(";", virtualAccs);
            p.Properties.TrnCcy = ccy;
            p.Properties.TrnAmount = amount;
            p.Properties.CntrvAmount = amount; // the pairs' accounts are in the transaction currency

            InitPayment(p);

            return Update(p);
        }

        protected override IntercoPayment SaveOrUpdateImpl(IntercoPayment entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            return base.SaveOrUpdateImpl(entity);
        }

        public void InitPayment(IntercoPayment payment)
        {
            if (payment == null)
                throw new ArgumentNullException(nameof(payment));

            // The route is a list of company Ids separated by commas or semicolons, and a
            // non-numeric part makes the converter throw. With fewer than two Ids nothing is set,
            // and any existing participants stay unchanged.
            var route = payment.Properties.Route?.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromInvariantString(s.Trim())).ToArray();

            if (route != null &&
                route.Length > 1)
            {
                var comps = GetCompanies(route);
                payment.Participants.From = comps[0];
                payment.Participants.To = comps[comps.Length - 1];

                // The accounts its validation reads: the payer's in the route's first link and the payee's in its last, the pairs
                // its flows are made on (the virtual route's account, else the default pair in the transaction currency).
                var virtualAccs = payment.Properties.VirtualRoute?.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
                var bl = IocContainer.Get<IIntercoPaymentBL>();
                // The chart used is the first one that contains both the payer and the payee. If
                // none matches, a null chart is passed to GetPair.
                var chart = IocContainer.Get<IIntercoChartRepository>().Queryable.FirstOrDefault(x => x.Companies.Any(c => c.Cmp.Id == route[0]) && x.Companies.Any(c => c.Cmp.Id == route[route.Length - 1]));
                var first = bl.GetPair(chart, comps[0], comps[1], payment.Properties.TrnCcy, virtualAccs.FirstOrDefault());
                // Virtual account i belongs to the route link from company i to company i+1, so
                // the last link uses index count-2. For example, route 1;2;3 with virtual accounts
                // A;B uses A for 1→2 and B for 2→3; with only A, the last pair gets null.
                var last = bl.GetPair(chart, comps[comps.Length - 2], comps[comps.Length - 1], payment.Properties.TrnCcy, virtualAccs.Length > comps.Length - 2 ? virtualAccs[comps.Length - 2] : null);
                // Of the pair's two sides, the one whose master's owner is the payer becomes
                // AcFrom, otherwise the other side does; a missing pair leaves AcFrom null. AcTo
                // is chosen the same way for the payee.
                payment.Participants.AcFrom = first?.From.Master.AccOwner.Id == comps[0].Id ? first.From : first?.To;
                payment.Participants.AcTo = last?.From.Master.AccOwner.Id == comps[comps.Length - 1].Id ? last.From : last?.To;
            }
        }

        /// <summary>
        /// The companies are returned in the same order as the Ids, with one repository Get per Id.
        /// </summary>
        protected Company[] GetCompanies(int[] cmpIds)
        {
            if (cmpIds == null)
                throw new ArgumentNullException(nameof(cmpIds));

            var res = new Company[cmpIds.Length];

            for (int i = 0; i < cmpIds.Length; i++)
                res[i] = CmpRepo!.Get(cmpIds[i], EagerLoadingMode.FirstLevelRelations);

            return res;
        }
    }
}
