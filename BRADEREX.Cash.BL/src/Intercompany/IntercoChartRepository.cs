/*
 * Stores intercompany charts and builds the accounts and currency pairs behind their links. Saving
 * a chart first gives each link that has no pairs one pair in the chart's default currency and
 * saves the links. It then saves the chart and deletes stored links that are no longer in it but
 * touch any company the chart held before or holds now. GeneratePairs runs the same account
 * generation for given links and currencies inside a transaction. Each account comes from a
 * template with all extenders, and its code is made unique by appending counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoChartRepository : MiroLin.Tech.BL.RepositorySecured<IntercoChart, long>, IIntercoChartRepository
    {
        private readonly Lazy<IRepository<IntercoChartLink, long>> _linkRepository;
        private readonly Lazy<IRepository<IntercoAccount, long>> _accRepository;

        private IRepository<IntercoChartLink, long> LinkRepository { get { return _linkRepository.Value; } }
        private IRepository<IntercoAccount, long> AccRepository { get { return _accRepository.Value; } }

        public IntercoChartRepository(Lazy<IRepository<IntercoChartLink, long>> linkRepo, Lazy<IRepository<IntercoAccount, long>> accRepo)
        {
            _linkRepository = linkRepo;
            _accRepository = accRepo;
        }

        public IntercoChart GetChartByExpressionEager(Expression<Func<IntercoChart, bool>> cond)
        {
            // Only the id is queried, through NCacheable, and the chart is then loaded with
            // CascadeDetails; because FirstOrDefault on a long gives 0 when nothing matches, id 0
            // is treated as no result.
            var id = Queryable.Where(cond).Select(x => x.Id).NCacheable().FirstOrDefault();
            if (id == 0)
            {
                return null;
            }
            return Get(id, EagerLoadingMode.CascadeDetails);
        }

        protected override IntercoChart SaveOrUpdateImpl(IntercoChart entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            // Only links with zero pairs get generated accounts here; links that already have
            // pairs are saved unchanged.
            var emptyLinks = new List<IntercoChartLink>();
            foreach (var link in entity.Links)
            {
                if (link.Pairs.Count <= 0)
                    emptyLinks.Add(link);
            }
            GenerateAccounts(emptyLinks, new List<Currency> { entity.DefaultCcy });
            LinkRepository.Update(entity.Links);
            //NOTE: to update changes in DeepSave we need IDs of alld Companies in Links (old and new)
            var cmps = Queryable.Where(x => x.Id == entity.Id).SelectMany(x => x.Companies.Select(c => c.Cmp.Id)).ToList();
            var result = base.SaveOrUpdateImpl(entity);

            var links = entity.Links.Select(x => x.Id).ToArray();
            // Old and new company ids are merged. For example, if the stored chart had A and B and
            // the entity now has B and C, cmps becomes A, B, C, and a stored A–B link missing from
            // entity.Links is deleted.
            cmps = cmps.Union(entity.Companies.Select(x => x.Cmp.Id).ToArray()).ToList();
            var oldLinks = LinkRepository.Queryable
                .Where(l => !links.Contains(l.Id) && (cmps.Contains(l.From.Id) || cmps.Contains(l.To.Id)));
            CleanUpLinks(oldLinks);
            return result;
        }

        protected override void DoDelete(IntercoChart entity)
        {
            Ses.DoInTransaction(() =>
            {
                var oldLinks = entity.Links;
                base.DoDelete(entity);
                // The links read from the entity before the chart is deleted are removed
                // afterwards.
                CleanUpLinks(oldLinks);
            });
        }

        private void CleanUpLinks(IEnumerable<IntercoChartLink> oldLinks)
        {
            LinkRepository.Delete(oldLinks);
        }

        public void GeneratePairs(IList<IntercoChartLink> links, IList<Currency> currencies)
        {
            Ses.DoInTransaction(() =>
            {
                GenerateAccounts(links, currencies);
                LinkRepository.Update(links);
            });
        }

        /// <summary>
        /// For each link and currency, two active accounts are made, one owned by each company with
        /// the other as related company, and a pair joining their Account2Cash extenders is added
        /// to the link. The accounts are saved in one Update call at the end, but the links are not
        /// saved here, so callers update them afterwards. The casts require the template to carry
        /// an Account2Cash extender.
        /// </summary>
        protected void GenerateAccounts(IList<IntercoChartLink> links, IList<Currency> currencies)
        {
            if (links == null)
            {
                throw new ArgumentNullException("links");
            }
            if (currencies == null)
            {
                throw new ArgumentNullException("currencies");
            }

            var updatedAccounts = new List<EntityWithExtenders<IntercoAccount, long>>();
            foreach (var chartLink in links)
            {
                foreach (var ccy in currencies)
                {
                    var fromAccount = CreateAccount(chartLink.From, chartLink.To, ccy, chartLink.Pairs);
                    ((Account2Cash)fromAccount.Extenders[typeof(Account2Cash)]).Active = true;
                    updatedAccounts.Add(fromAccount);

                    var toAccount = CreateAccount(chartLink.To, chartLink.From, ccy, chartLink.Pairs);
                    ((Account2Cash)toAccount.Extenders[typeof(Account2Cash)]).Active = true;
                    updatedAccounts.Add(toAccount);

                    // The initializer evaluates IsDefault before Add, so the pair is default only
                    // when the link has no default pair in this currency yet: the first USD pair
                    // on a link becomes default, and a later one does not.
                    chartLink.Pairs.Add(new IntercoChartLinkPair
                    {
                        From = ((Account2Cash)fromAccount.Extenders[typeof(Account2Cash)]),
                        To = ((Account2Cash)toAccount.Extenders[typeof(Account2Cash)]),
                        Ccy = ccy,
                        IsDefault = !chartLink.Pairs.Any(x => x.Ccy.Id == ccy.Id && x.IsDefault)
                    });
                }
            }
            AccRepository.Update(updatedAccounts);
        }

        private EntityWithExtenders<IntercoAccount, long> CreateAccount(Company from, Company to, Currency ccy, ISet<IntercoChartLinkPair> pairs)
        {
            var account = AccRepository.CreateNewTemplateWithAllExtenders(false);
            account.Entity.Code = GetAccountCode(from, to, ccy, pairs);
            account.Entity.Description = from.Code + "-" + to.Code;
            account.Entity.AccOwner = from;
            account.Entity.Currency = ccy;
            account.Entity.RelatedCmp = to;
            account.Entity.Active = true;
            return account;
        }

        private string GetAccountCode(Company from, Company to, Currency ccy, ISet<IntercoChartLinkPair> pairs)
        {
            // The code is "I" followed by both company codes, the currency id, and one more than
            // the number of pairs in this currency between these two companies in either
            // direction. For example, from AA to BB in currency 5 with one such pair gives
            // "IAABB52".
            string code = "I" + from.Code + to.Code + ccy.Id + (pairs.Count(x => x.Ccy.Id == ccy.Id && ((x.From?.Master?.AccOwner?.Id == from.Id && x.To?.Master?.AccOwner?.Id == to.Id) || (x.From?.Master?.AccOwner?.Id == to.Id && x.To?.Master?.AccOwner?.Id == from.Id))) + 1).ToStringInvariant();
            int i = 1;
            // Each clash appends the next counter to the code already built, so "IAABB52" becomes
            // "IAABB521" and then "IAABB5212", until no stored account has that code.
            while (AccRepository.Queryable.Any(x => x.Code == code))
            {
                code += i.ToStringInvariant();
                i++;
            }
            return code;
        }
    }
}
