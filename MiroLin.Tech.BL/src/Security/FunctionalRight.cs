/*
 * Holds the stored form of a right and the small result types of rights checks. A FunctionalRight
 * is mapped to the FUNCRIGHT table, but its right object and container stay in memory only, and
 * its names come from them. GrantedRes, DenyRes and the policy result types carry the outcome of
 * checks, and NoFunctionalRightException reports a denial.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>A right of a rights container, keyed by "{container}_{right name}".</summary>
    [ClassId("3F1C2B8E-6A2D-4C71-9E0B-51D7A4C2E901")]
    public class FunctionalRight : Entity<string>, ITreeNode
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual FunctionalRightType RightType { get; set; }
        public virtual ISimpleRight SimpleRight { get; set; }
        public virtual FunctionalRightsContainer RightsContainer { get; set; }
        /// <summary>
        /// Null when no container is attached, as for a row loaded from the table, since
        /// RightsContainer is not mapped.
        /// </summary>
        public virtual string NodeName => RightsContainer?.NodeName;
        public virtual string Name => SimpleRight?.LocalizedName;
        /// <summary>
        /// Null parts concatenate as empty strings, so a right without a container or right object
        /// reads ": ".
        /// </summary>
        public virtual string FullName => NodeName + ": " + Name;
    }

    public class FunctionalRightMap : ClassMapping<FunctionalRight>
    {
        public FunctionalRightMap()
        {
            this.TableName("FUNCRIGHT");
            this.NotMapped(x => x.SimpleRight);
            this.NotMapped(x => x.RightsContainer);
        }
    }

    public class GrantedRes
    {
        public bool Granted { get; set; }
        public System.Collections.Generic.IDictionary<IEntity, DenyRes> PerEntReason { get; set; }
        /// <summary>
        /// Lets callers write (bool)res; a null res throws NullReferenceException.
        /// </summary>
        public static explicit operator bool(GrantedRes res) => res.Granted;
    }

    public class DenyRes
    {
        public string Reason { get; set; }
    }

    public class FunctionalRightPolicyResult
    {
        public bool ViolationOccured { get; set; }
        public string Message { get; set; }
    }

    public static class FunctionalRightPolicyResultHlp
    {
        /// <summary>
        /// The same instance is returned for every success; ViolationOccured stays false and
        /// Message null.
        /// </summary>
        public static readonly FunctionalRightPolicyResult NoViolation = new FunctionalRightPolicyResult();
        public static FunctionalRightPolicyResult Violation(string message) => new FunctionalRightPolicyResult { ViolationOccured = true, Message = message };
    }

    public class NoFunctionalRightException : BLException
    {
        public NoFunctionalRightException(string message) : base(message) { }

        /// <summary>entityIds (name and id of the entities concerned) go to Data.</summary>
        public NoFunctionalRightException(string message, System.Collections.Generic.IDictionary<string, long> entityIds) : base(message)
        {
            // A null dictionary adds nothing to Data.
            foreach (var e in entityIds ?? new System.Collections.Generic.Dictionary<string, long>()) Data[e.Key] = e.Value;
        }
    }

    /// <summary>Built by the IoC container at start; declares method policies through IFunctionalRightConfigurer.</summary>
    public interface IFunctionalRightDefiner
    {
    }
}
