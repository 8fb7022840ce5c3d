/*
 * Extends the portlet test base for statistic portlets with one-time class setup that builds
 * reconciliation data to query. The test database is recreated, then RunARProcess runs two stored
 * process parameter sets through the multi-process job handler. RunMR then picks specific
 * not-reconciled bank and GL statements of two accounts by amount and hands them to
 * ValidateAndReconcileStatements. The picks come from whatever is still not reconciled after the
 * process run, so a needed amount missing at that point makes First throw. Subclasses give two
 * ignore lists that together form the comparison ignore list.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Handlers;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using MiroLin.BL.Serialization;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.BatchTasks;

namespace Presentation.Test.Portlets
{
    public abstract class BaseStatisticPortletTest<TFilterEntity, TModel, TDto, TLoader, TGridBuilder, TEntityStructure> :
        BasePortletTest<TFilterEntity, TModel, TDto, TLoader, TGridBuilder, TEntityStructure>
        where TModel : class
        where TLoader : BasePortletDataLoader<TFilterEntity, TDto, TEntityStructure>
        where TGridBuilder : BaseCustomCellIndexModel<TModel, TDto>, new()
        where TEntityStructure : EntityUnboundStructureBase, new()
    {
        protected abstract IEnumerable<string> BaseDtoIgnoreProps();
        protected abstract IEnumerable<string> DimmentionIgnoreProps();

        [ClassInitialize]
        public static void BaseRcnStaticticResultInit(TestContext testContext)
        {
            // Recreating the database first means the steps below always start from the same
            // seeded data.
            TestSchima.ReCreateTestDB();

            RunARProcess();

            RunMR();
        }

        private static void RunARProcess()
        {
            // The job arguments travel as a JSON string: the Ids of the process parameter rows
            // with either description, a fixed date from the current UTC time, an empty run time
            // and the current user id.
            string get = JSON.SerializeObject(new
            {
                Proccesses = IocContainer.Get<IRepository<RcnProcessParams, long>>().Queryable.Where(p => p.Description == "Run P1 for Account CMP1ACC1" || p.Description == "Run P2 for Account PAEUR01").Select(p => p.Id).ToArray(),
                RunDtOpt = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                RunTmOpt = "",
                CurrentUserId = IocContainer.Get<IUserSession>().CurrentUserId,
            });


            IJobHandler jh = new RunRecMultiRcnProcessHandler();
            // Jobs are materialised first and then handled one by one, synchronously, each with a
            // fresh TaskNotificationData.
            foreach (var j in jh.CreateJobs(get, new List<(object, string)>()).ToList())
            {
                jh.HandleJob(j.Data, j, new TaskNotificationData());
            }
        }

        private static void RunMR()
        {
            var repo = IocContainer.Get<IRcnRcnResultBaseRepository>();
            // Each account is reconciled in its own call; the second account's statements are
            // queried only after the first call has run.
            var forCMP1Acc1 = GetMRForCMP1Acc1();
            repo.ValidateAndReconcileStatements(forCMP1Acc1.bnks, forCMP1Acc1.gls, DateTimeHelper.UtcNow);
            var forPAEUR01 = GetMRForPAEUR01();
            repo.ValidateAndReconcileStatements(forPAEUR01.bnks, forPAEUR01.gls, DateTimeHelper.UtcNow);
        }

        private static (IdVerPair<long>[] bnks, IdVerPair<long>[] gls) GetMRForCMP1Acc1()
        {
            var (bnkSts, glSts) = GetNotRecForAcc("CMP1ACC1");

            // First throws if no statement has that amount; the bank side 77 + 88 + 0.01 = 165.01
            // is set against one GL statement of 165, a one-cent difference.
            var bnk88 = bnkSts.First(b => b.Amount == 88);
            var bnk77 = bnkSts.First(b => b.Amount == 77);
            var bnkCent = bnkSts.First(b => b.Amount == 0.01M);
            var gl165 = glSts.First(b => b.Amount == 165);

            var bnks = new IdVerPair<long>[]
            {
                new IdVerPair<long>() { Id = bnk77.Id, Ver = bnk77.Ver },
                new IdVerPair<long>() { Id = bnk88.Id, Ver = bnk88.Ver },
                new IdVerPair<long>() { Id = bnkCent.Id, Ver = bnkCent.Ver },
            };

            var gls = new IdVerPair<long>[]
            {
                new IdVerPair<long>() { Id = gl165.Id, Ver = gl165.Ver },
            };

            return (bnks, gls);
        }

        private static (IdVerPair<long>[] bnks, IdVerPair<long>[] gls) GetMRForPAEUR01()
        {
            var (bnkSts, glSts) = GetNotRecForAcc("PAEUR01");

            // The IsDebit conditions narrow each pick to one side, so a statement of the same
            // amount on the other side is not chosen.
            var bnk1 = bnkSts.First(b => b.Amount == 1 && !b.IsDebit);
            var bnk10 = bnkSts.First(b => b.Amount == 10 && !b.IsDebit);
            var gl9 = glSts.First(b => b.Amount == 9 && b.IsDebit);
            var gl1 = glSts.First(b => b.Amount == 1 && !b.IsDebit);
            var gl3 = glSts.First(b => b.Amount == 3 && b.IsDebit);

            var bnks = new IdVerPair<long>[]
            {
                new IdVerPair<long>() { Id = bnk1.Id, Ver = bnk1.Ver },
                new IdVerPair<long>() { Id = bnk10.Id, Ver = bnk10.Ver },
            };

            var gls = new IdVerPair<long>[]
            {
                new IdVerPair<long>() { Id = gl9.Id, Ver = gl9.Ver },
                new IdVerPair<long>() { Id = gl1.Id, Ver = gl1.Ver },
                new IdVerPair<long>() { Id = gl3.Id, Ver = gl3.Ver },
            };

            return (bnks, gls);
        }

        private static (IReadOnlyCollection<BnkStatement> bnkSts, IReadOnlyCollection<GlStatement> glSts) GetNotRecForAcc(string accCode)
        {
            // First throws if no account has this code; GL statements reach the account through
            // Account.Account, bank statements directly through Account.
            var accId = IocContainer.Get<IRepository<Account, long>>().Queryable.First(a => a.Code == accCode).Id;

            var bnkData = IocContainer.Get<IRepository<BnkStatement, long>>();
            var glData = IocContainer.Get<IRepository<GlStatement, long>>();
            // Both lists are materialised, so the later First calls search this snapshot in
            // memory.
            var bnkSts = bnkData.Queryable.Where(b => b.Account.Id == accId && b.RecState == EntityRecState.NotReconciled).ToList();
            var glSts = glData.Queryable.Where(b => b.Account.Account.Id == accId && b.RecState == EntityRecState.NotReconciled).ToList();
            return (bnkSts, glSts);
        }

        protected sealed override IEnumerable<string> IngnoredPropsInCompare()
        {
            // Sealed so subclasses supply only the two lists; Union also removes names that appear
            // in both.
            return BaseDtoIgnoreProps().Union(this.DimmentionIgnoreProps());
        }
    }
}
