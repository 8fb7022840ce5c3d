/*
 * Tests the batch host against the Redis second-level cache and the notification channel it shares
 * with other programs. Each test builds its records in a container scope with the functional right
 * check turned off, and names them with a code made from a fresh GUID so that runs do not collide.
 * The first test queues an alert job, then waits on a Subscriber for the published notification
 * and checks that it was stored. The next two run the alert handler directly and count the user's
 * unread notifications after each run. The last opens a second session factory and reads an entity
 * before and after the host changes it.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.SignalR;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Host.BatchTasks.Tests
{
    /// <summary>The host on its own Nhibernate.cfg.xml (the Redis second-level cache) and the Redis of its ConnectCfg,
    /// which the site and the OData service share: needs Redis on 127.0.0.1:6379.</summary>
    public partial class BatchHostTests
    {
        /// <summary>A subscriber of the published notifications, as the site's and the OData service's are.</summary>
        private class Subscriber : SignalRMessageSubscriberBase
        {
            /// <summary>
            /// The receive callback adds to this collection, and the test drains it with TryTake,
            /// which can wait with a timeout until a notification arrives.
            /// </summary>
            public readonly BlockingCollection<Notification> Received = new BlockingCollection<Notification>();
            protected override void OnNotificationReceived(Notification notification) => Received.Add(notification);
        }

        /// <summary>
        /// An alert job queued with the host's repositories must reach the subscriber as a
        /// notification and also be stored as the alerted user's unread notification.
        /// </summary>
        [TestMethod]
        public void AlertRunByTheHost_StoresItsNotification_AndPublishesItToTheSubscribers()
        {
            // The subscriber is created before any record is written, so it exists before the job
            // is queued.
            var subscriber = new Subscriber();
            // Eight hex characters of a new GUID make the code unique per run; the code names the
            // user and the alert and ends the title, so the test can pick its own notification out
            // of any others.
            var code = "N" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var user = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = code, Name = "Alerted", Active = true });
                var jobs = IocContainer.Get<IHeavyJobRepository>();
                var job = jobs.Update(new HeavyJob { HandlerName = typeof(AlertDefinitionJobHandler).FullName });
                var alert = new AlertDefinition { Code = code, ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(User)), IsOneAlertForAllEntries = true, Job = job };
                alert.Content.Title = "Alert " + code;
                alert.TargetUsers.Add(user);
                IocContainer.Get<IRepository<AlertDefinition, int>>().Update(alert);
                // The job is first saved without a state and is marked WaitingForRun only once the
                // alert that points to it is saved.
                job.State = JobState.WaitingForRun;
                jobs.Update(job, true);
            }

            Notification received = null;
            // The loop takes notifications until one carries this test's title; it ends when
            // TryTake waits 30 seconds with nothing, so a steady flow of other notifications can
            // stretch the total wait. On a timeout, TryTake sets received to null, so the next
            // assert fails.
            while (received?.Title != "Alert " + code && subscriber.Received.TryTake(out received, TimeSpan.FromSeconds(30))) { }
            Assert.AreEqual("Alert " + code, received?.Title);
            using (IocContainer.BeginScope())
                Assert.AreEqual(received.Id, IocContainer.Get<INotificationRepository>().GetUnreadUserNotifications(code).Single().Id);
        }

        /// <summary>An alert set to Once notifies the entities at its first run only, a new entity at the run after it appears; ALRT_ENT records them.</summary>
        [TestMethod]
        public void AlertOnce_NotifiesAnEntityAtItsFirstRunOnly()
        {
            var code = "O" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var users = IocContainer.Get<IRepository<User, int>>();
                var user = users.Update(new User { Code = code, Name = "Alerted", Active = true });
                var job = IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(AlertDefinitionJobHandler).FullName });
                var alert = new AlertDefinition { Code = code, ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(User)), EntityHandle = AlertEntityHandle.Once, IsOneAlertForAllEntries = true, Job = job };
                alert.TargetUsers.Add(user);
                IocContainer.Get<IRepository<AlertDefinition, int>>().Update(alert);
                // Each call runs the handler synchronously against the saved job and returns how
                // many unread notifications the alerted user now has.
                Func<int> run = () => { new AlertDefinitionJobHandler().HandleJob(null, job, new TaskNotificationData()); return IocContainer.Get<INotificationRepository>().GetUnreadUserNotifications(code).Count; };

                // Run 1 notifies the existing entities (count 1); run 2 finds nothing new and the
                // count stays 1.
                Assert.AreEqual(1, run());
                Assert.AreEqual(1, run());
                // A second User appears, so it falls under the alert's class and must be notified
                // on the next run only.
                var added = users.Update(new User { Code = code + "b", Name = "Added", Active = true });
                Assert.AreEqual(2, run());
                // AlertEntry must hold exactly one row for the added entity; this is how Once
                // remembers that the entity was notified.
                Assert.AreEqual(1, IocContainer.Get<IRepository<AlertEntry, long>>().Queryable.Count(e => e.AlertDefinitionId == alert.Id && e.EntityId == added.Id.ToString()));
            }
        }

        /// <summary>An alert set to Changed notifies an entity at its first run, and again at the run after each change of it, once per change.</summary>
        [TestMethod]
        public void AlertChanged_NotifiesAnEntityAgainAfterItWasChanged_OncePerChange()
        {
            var code = "C" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var users = IocContainer.Get<IRepository<User, int>>();
                var user = users.Update(new User { Code = code, Name = "Alerted", Active = true });
                var job = IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(AlertDefinitionJobHandler).FullName });
                var alert = new AlertDefinition { Code = code, ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(User)), EntityHandle = AlertEntityHandle.Changed, IsOneAlertForAllEntries = true, Job = job };
                alert.TargetUsers.Add(user);
                IocContainer.Get<IRepository<AlertDefinition, int>>().Update(alert);
                Func<int> run = () => { new AlertDefinitionJobHandler().HandleJob(null, job, new TaskNotificationData()); return IocContainer.Get<INotificationRepository>().GetUnreadUserNotifications(code).Count; };

                // Runs 1 and 2 on an unchanged user give counts 1 and 1.
                Assert.AreEqual(1, run());
                Assert.AreEqual(1, run());
                // After the user is changed and saved, the next run notifies again (count 2), and
                // the run after it adds nothing (still 2), so each change gives one notification.
                user.Name = "Changed";
                users.Update(user);
                Assert.AreEqual(2, run());
                Assert.AreEqual(2, run());
            }
        }

        /// <summary>The other program is a session factory on the OData service's Nhibernate.cfg.xml: it reads the entity
        /// through the shared cache before and after the host changes it.</summary>
        [TestMethod]
        public void EntityChangedByTheHost_IsReadChangedByAnotherProgramThroughTheSharedCache()
        {
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                id = IocContainer.Get<IRepository<ExportFolder, long>>().Update(new ExportFolder { Code = "C" + Guid.NewGuid().ToString("N").Substring(0, 8), Path = "/tmp", Description = "Before" }).Id;
            // This configuration comes from the OData service's file in the output folder, so
            // reads go through a session factory other than the host's; disposing the factory at
            // the end of the using closes it.
            var cfg = IocContainer.Get<INhibConfigurationFactory>().Create();
            cfg.Configure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OData", "Nhibernate.cfg.xml"));
            using (var odata = cfg.BuildSessionFactory())
            {
                // Each read opens a new session, so no first-level cache carries the entity from
                // one read to the next.
                Func<string> read = () => { using (IocContainer.BeginScope()) using (var s = odata.OpenSession()) return s.Get<ExportFolder>(id).Description; };
                // This read happens before the change, so a stale cached copy would make the later
                // read answer "Before".
                Assert.AreEqual("Before", read());

                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var folders = IocContainer.Get<IRepository<ExportFolder, long>>();
                    var folder = folders.Get(id);
                    folder.Description = "After";
                    // The change is saved through the host's own repository in a separate scope;
                    // the next read then has to see "After".
                    folders.Update(folder);
                }

                Assert.AreEqual("After", read());
            }
        }
    }
}
