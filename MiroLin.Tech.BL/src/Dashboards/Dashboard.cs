/*
 * Declares the entity tree of a dashboard: a Dashboard holds portlets, a Portlet holds LinkOfListP
 * links, and each link holds ParameterL parameters. Each child takes the type above it as owner
 * through CmpPsevdoOwned. Every set starts as an empty HashSet, so a new object can be filled
 * without null checks.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>A page of portlets laid out in columns, owned by a user profile.</summary>
    [ClassId("F6A3C1D8-2B94-4E57-8A0D-9C7E5B3F1A62")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("Dashboard", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class Dashboard : EntityVersioned<long>
    {
        public virtual string Name { get; set; }
        public virtual string ModuleName { get; set; }
        public virtual UserProfile Profile { get; set; }
        public virtual bool IsPredefined { get; set; }
        public virtual bool IsDefault { get; set; }
        public virtual bool HasWidgetsBar { get; set; }
        /// <summary>
        /// A new dashboard lays its portlets out in two columns.
        /// </summary>
        public virtual int Columns { get; set; } = 2;
        /// <summary>
        /// Starts at zero for a new dashboard.
        /// </summary>
        public virtual System.TimeSpan RefreshTimerValue { get; set; }
        public virtual ISet<Portlet> Portlets { get; set; } = new HashSet<Portlet>();
    }

    [ClassId("2C9E7B45-D613-4A8F-B2E0-5F1A8D6C3E97")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public partial class Portlet : CmpPsevdoOwned<long, Dashboard>
    {
        public virtual string Name { get; set; }
        public virtual PortletType Type { get; set; }
        /// <summary>
        /// Column and Position give the portlet's place, and nothing here checks Column against the
        /// dashboard's Columns.
        /// </summary>
        public virtual int Column { get; set; }
        public virtual int Position { get; set; }
        public virtual string Url { get; set; }
        public virtual string ReferenceTaskId { get; set; }
        /// <summary>
        /// The portlet's own refresh interval, held apart from the dashboard's; it starts at zero.
        /// </summary>
        public virtual System.TimeSpan RefreshTimerValue { get; set; }
        public virtual ISet<LinkOfListP> Links { get; set; } = new HashSet<LinkOfListP>();
    }

    /// <summary>A link of a list portlet to a task, with its parameters.</summary>
    [ClassId("9A5D2E71-6C38-4B0F-8E4A-D1B7C3F95E08")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public partial class LinkOfListP : CmpPsevdoOwned<long, Portlet>, ILinkOfList
    {
        public virtual string Name { get; set; }
        public virtual string ReferenceTaskId { get; set; }
        /// <summary>
        /// Gives the link's place in the portlet's list; nothing here keeps the values unique.
        /// </summary>
        public virtual int PositionInList { get; set; }
        public virtual bool IsChecked { get; set; }
        public virtual ISet<ParameterL> Params { get; set; } = new HashSet<ParameterL>();
    }

    /// <summary>
    /// A named text value that belongs to one list link.
    /// </summary>
    [ClassId("B3E8F192-4D7A-4C61-A5B0-7E2C9D4F6A13")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class ParameterL : CmpPsevdoOwned<long, LinkOfListP>, IParameter
    {
        public virtual string Name { get; set; }
        public virtual string Value { get; set; }
    }
}
