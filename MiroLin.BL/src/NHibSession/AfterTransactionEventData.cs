/*
 * Pairs a callback with its argument so it can run later. Excecute passes whatever Data holds at
 * that moment, which the public setter may have replaced.
 */
using System;
using NHibernate;
using NHibernate.Event;

namespace MiroLin.BL.NHibSession
{
    public class AfterTransactionEventData
    {
        public AfterTransactionEventData(Action<object> action, object data)
        {
            Data = data;
            Action = action;
        }

        public object Data { get; set; }

        private Action<object> Action { get; }

        public void Excecute()
        {
            Action(Data);
        }
    }
}
