/*
 * Generates 64-bit ids that combine a millisecond timestamp, a rolling per-process sequence and a
 * configured machine number. Entities registered for shadow copy get an id passed through
 * ShadowCopyManager. Detail copies also record the id of their original.
 */
using System;
using NHibernate.Engine;
using System.Threading.Tasks;
using System.Threading;
using System.Configuration;
using MiroLin.BL.Localization;
using MiroLin.BL.Config;
using MiroLin.BL.ShadowCopy;
using MiroLin.Tools;
using Castle.Windsor;

namespace MiroLin.BL.NhibTune.IdGenerators
{
    public class LongIdGenerator : NHibernate.Id.IIdentifierGenerator
    {
        public object Generate(ISessionImplementor session, object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            var shadowCopyManager = IocContainer.Get<IShadowCopyManager>();
            if (!shadowCopyManager.IsRegisteredToSaveAsShadowCopy(obj))
            {
                return GetNext();
            }
            var id = ShadowCopyManager.GenerateShadowCopyId(GetNext());
            object detailOriginal;
            if (shadowCopyManager.IsShadowCopyDetail(obj, out detailOriginal)) //it is an inmemory copy of shadowcoped entity
            {
                // Records the new id against the original's string form and the entity type.
                shadowCopyManager.SaveCorrespondance(id.ToStringInvariant(), detailOriginal.ToString(), obj.GetType());
            }
            return id;
        }

        public Task<object> GenerateAsync(ISessionImplementor session, object obj, CancellationToken cancellationToken)
        {
            // Runs Generate on the calling thread and returns a task that has already completed.
            var task = new Task<object>(() => Generate(session, obj));
            task.RunSynchronously();
            return task;
        }

        private static int GetSequense()
        {
            var n = Interlocked.Increment(ref _i);
            // Puts the counter back to 0 once it reaches Int32.MaxValue.
            Interlocked.CompareExchange(ref _i, 0, Int32.MaxValue);
            // Only the last four digits are used, giving 0 to 9999.
            return n % 10000;
        }

        static readonly DateTime _startYear = new DateTime(2000, 1, 1);
        static int _machineId = -1;

        public static long GetNext()
        {
            // The machine id is read from configuration once and then cached; -1 means it has not
            // been read yet.
            if (_machineId == -1)
            {
                _machineId = IocContainer.Get<IBaseConfig>().MachineId;
            }
            // Accepted values are 1 to 98, which fit in the lowest two decimal digits.
            if (_machineId < 1 || _machineId > 98)
            {
                throw new ConfigurationErrorsException("Machine id should be between 1 and 99");
            }
            // Milliseconds since _startYear are truncated and shifted six digits left, the
            // sequence times 100 fills the next four digits and the machine id the last two. For
            // example, 5 ms, sequence 42 and machine 7 give 5,004,207.
            return (long)(DateTimeHelper.Now.ToUniversalTime() - _startYear).TotalMilliseconds * 1000000 + GetSequense() * 100 + _machineId;
        }

        private static int _i;
    }
}
