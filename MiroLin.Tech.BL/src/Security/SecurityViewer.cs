using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Condition;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>A right's resolution in a policy as the rights viewers show it.</summary>
    public enum SecurityPermission : byte
    {
        Undefined = 0,
        Allow = 1,
        Deny = 2,
        /// <summary>Denied by a general right of the same name.</summary>
        GeneralDeny = 3,
    }

    /// <summary>A right as one policy holds it (not stored): granted, with the policy's deny-only conditions on it. The policy card's rights tree
    /// holds functional rights: the card's binder loads the posted ones and hands each to a new item's Tag.</summary>
    [MiroLin.Tools.NotInspectType]
    public class FunctionalRightForPolicy : Entity<long>, ITreeNode, IListEntity
    {
        public static Type TagType => typeof(FunctionalRight);

        public FunctionalRightForPolicy()
        {
        }

        public FunctionalRightForPolicy(SecurityPolicy owner, FunctionalRight right)
        {
            Owner = owner;
            Tag = right;
            Conds.UnionWith(owner.Conds.Where(c => c.FunctionalRight?.Id == right.Id));
        }

        public SecurityPolicy Owner { get; }
        public FunctionalRight Right { get; private set; }
        /// <summary>The right's key ("{container}_{right name}"): a stored right's Code is its simple right's name alone.</summary>
        public string Code { get; set; }
        public FunctionalRight Tag { get => Right; set { Right = value; Code = value?.Id; } }
        public SecurityPermission Permission => SecurityPermission.Allow;
        public ISet<FunctionalRightForPolicyCond> Conds { get; } = new HashSet<FunctionalRightForPolicyCond>();
        public IReadOnlyCollection<SecPolCondsPair> GetConditionsPairs() => Conds.Select(c => new SecPolCondsPair(c)).ToList();

        /// <summary>The right's conditions as the card posts them after its id ("id=value"): the URL-encoded JSON of its condition pairs.</summary>
        public static string Serialize(FunctionalRightForPolicy item) => Uri.EscapeDataString(JSON.SerializeObject(item.GetConditionsPairs()));

        /// <summary>Gives the item the conditions posted for it (<see cref="Serialize"/>); a pair without a condition always holds.</summary>
        public static void Deserialize(FunctionalRightForPolicy item, string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            var conds = IocContainer.Get<IRepository<EntityCondition, int>>();
            foreach (var p in JSON.DeserializeObject<List<SecPolCondsPair>>(Uri.UnescapeDataString(value)) ?? new List<SecPolCondsPair>())
                item.Conds.Add(new FunctionalRightForPolicyCond { FunctionalRight = item.Right, CheckType = p.CheckType,
                    IsApplicAlwaysTrue = string.IsNullOrEmpty(p.Applic), Applic = string.IsNullOrEmpty(p.Applic) ? null : conds.GetProxy(int.Parse(p.Applic)), IsNotApplic = p.IsNotApplic,
                    IsAvailAlwaysTrue = string.IsNullOrEmpty(p.Avail), Avail = string.IsNullOrEmpty(p.Avail) ? null : conds.GetProxy(int.Parse(p.Avail)), IsNotAvail = p.IsNotAvail });
        }
    }

    /// <summary>A deny-only condition of a policy as the viewers show it and its conditions dialog takes it (JSON): it denies when Applic and Avail hold.</summary>
    public class SecPolCondsPair
    {
        public SecPolCondsPair()
        {
        }

        public SecPolCondsPair(FunctionalRightForPolicyCond cond)
        {
            Id = cond.Id;
            CheckType = cond.CheckType;
            Applic = cond.IsApplicAlwaysTrue ? null : cond.Applic?.Id.ToString();
            IsNotApplic = cond.IsNotApplic;
            Avail = cond.IsAvailAlwaysTrue ? null : cond.Avail?.Id.ToString();
            IsNotAvail = cond.IsNotAvail;
        }

        public long Id { get; set; }
        public CheckType CheckType { get; set; }
        public string Applic { get; set; }
        public bool IsNotApplic { get; set; }
        public string Avail { get; set; }
        public bool IsNotAvail { get; set; }
    }

    /// <summary>A column of a rights viewer: one policy of one role.</summary>
    public class TreeColumn
    {
        public TreeColumn(long roleId, string roleName, long policyId, string policyName)
        {
            RoleId = roleId;
            RoleName = roleName;
            PolicyId = policyId;
            PolicyName = policyName;
        }

        public long RoleId { get; }
        public string RoleName { get; }
        public long PolicyId { get; }
        public string PolicyName { get; }
        /// <summary>Key of the column's cell in a row's Cells.</summary>
        public string Name => "R" + RoleId + "_P" + PolicyId;
        /// <summary>Path of the column's cell in a row's data.</summary>
        public string CompleteName => nameof(TreeRow.Cells) + "." + Name;
    }

    public class TreeCell
    {
        public static readonly TreeCell EMPTY_OBJ = new TreeCell(null, null);

        public TreeCell(SecurityPermission? right, IDictionary<string, IReadOnlyCollection<SecPolCondsPair>> policiesCondsPairs)
        {
            Right = right;
            PoliciesCondsPairs = policiesCondsPairs;
        }

        public SecurityPermission? Right { get; }
        public IDictionary<string, IReadOnlyCollection<SecPolCondsPair>> PoliciesCondsPairs { get; }
    }

    /// <summary>A row of a rights viewer's tree: a node, a right or a record, with a cell per column.</summary>
    public class TreeRow
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public int Depth { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public IDictionary<string, TreeCell> Cells { get; set; }
        public SecurityPermission? SummaryRight { get; set; }
        public string SummaryRightStr => SummaryRight?.ToString();
        public IDictionary<string, IReadOnlyCollection<SecPolCondsPair>> PoliciesCondsPairs { get; set; }
    }

    public static class SecurityViewerHelper
    {
        /// <summary>Folds one more policy's permission into the summary: a deny wins, then an allow, else what is known.</summary>
        public static SecurityPermission? ExecOverallPermissionStateMachineStep(SecurityPermission? state, SecurityPermission? input)
        {
            if (state == SecurityPermission.Deny || input == SecurityPermission.Deny)
                return SecurityPermission.Deny;
            if (state == SecurityPermission.Allow || input == SecurityPermission.Allow)
                return SecurityPermission.Allow;
            return state ?? input;
        }
    }
}
