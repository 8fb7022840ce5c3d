/*
 * Maps one application log entry as an entity. Every field except the id is a plain settable
 * property, and the level, logger and user are kept as free strings rather than as references or
 * enums.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Logging
{
    /// <summary>One entry of the application log (as the log appender writes it).</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("6F9789D5-CEFE-443D-B8E6-5879B406D06B")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class Log : Entity<int>
    {
        public virtual DateTime EventDateTime { get; set; }
        public virtual string Domain { get; set; }
        public virtual string Thread { get; set; }
        public virtual string Level { get; set; }
        public virtual string Location { get; set; }
        public virtual string Logger { get; set; }
        public virtual string User { get; set; }
        public virtual string Message { get; set; }
        public virtual string Exception { get; set; }
    }
}
