/*
 * Defines the stored ticket template and its grouping and attachment detail rows as persistent
 * entities, each tagged with a ClassId attribute. TicketTemplate holds the HTML parts that
 * TicketGenerator fills: header, body, footer, and page header and footer with their start pages.
 * It also holds the class the template applies to, a TicketMode and an optional condition.
 * Groupings and attachments are detail sets owned by the template, exposed through wrapper fields
 * kept next to the backing sets.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Tickets
{
    /// <summary>
    /// TicketGenerator.Fits matches query modes against these values, and Empty as a query accepts
    /// every mode.
    /// </summary>
    public enum TicketMode : byte { Normal, Grouping, Lite, Empty, SingleEntity, FullEntity, GroupingInherit, Utilization, ReportTable }

    /// <summary>HTML template of a printed ticket of the entities of class ClassId: header, body, groupings, attachments, footer.</summary>
    [ClassId("7D2A9E41-B5C6-4F83-8E17-0A4C6B9D3F25")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("TicketTemplate", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class TicketTemplate : EntityVersioned<long>, IEntityWithCode, IHasPredefined, IEntityWithWarnAndXEye
    {
        public virtual bool HasWarnings { get; set; }
        public virtual MiroLin.BL.XEye.XEyeState XEyeState { get; set; }
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        /// <summary>
        /// Guid.Empty (EntityClassId.Any) marks a template that applies to every class.
        /// </summary>
        public virtual Guid ClassId { get; set; }
        public virtual TicketMode Mode { get; set; }
        public virtual bool IsDefault { get; set; }
        public virtual bool IsPredefined { get; set; }
        public virtual bool IsSubTicket { get; set; }
        /// <summary>
        /// When set, every printed entity must satisfy it, or generation throws
        /// InvalidOperationException.
        /// </summary>
        public virtual EntityCondition Condition { get; set; }
        public virtual string HeaderContent { get; set; }
        public virtual string GeneralInfoContent { get; set; }
        public virtual string FooterContent { get; set; }
        public virtual string PageHeaderContent { get; set; }
        public virtual string PageFooterContent { get; set; }
        /// <summary>
        /// 1-based first page of the page header line; a value of 1 or less prints it on every
        /// page, and PageFooterStartPage works the same way for the footer.
        /// </summary>
        public virtual int PageHeaderStartPage { get; set; }
        public virtual int PageFooterStartPage { get; set; }
        private ISet<TicketGroupingTemplate> _groupings;
        private EventedSetWrapper<TicketGroupingTemplate> _wrappedGroupings;
        private ISet<TicketAttachmentTemplate> _attachments;
        private EventedSetWrapper<TicketAttachmentTemplate> _wrappedAttachments;

        // Rows added through these sets are attached to this template as their owner.
        public virtual ISet<TicketGroupingTemplate> Groupings
        {
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<TicketGroupingTemplate, long, TicketTemplate>(ref _groupings, ref _wrappedGroupings, this);
            set => EventedCollectionExtensions.SetContainer(ref _groupings, ref _wrappedGroupings, value, this);
        }
        public virtual ISet<TicketAttachmentTemplate> Attachments
        {
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<TicketAttachmentTemplate, long, TicketTemplate>(ref _attachments, ref _wrappedAttachments, this);
            set => EventedCollectionExtensions.SetContainer(ref _attachments, ref _wrappedAttachments, value, this);
        }
    }

    [ClassId("E0B47C93-2A6D-4815-9C3F-B7D1E5A8F462")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class TicketGroupingTemplate : CmpPsevdoOwned<long, TicketTemplate>
    {
        public virtual int Ver { get; set; }
        /// <summary>
        /// TicketGenerator applies grouping levels in ascending Order, with the lowest outermost.
        /// </summary>
        public virtual int Order { get; set; }
        /// <summary>
        /// Property path whose formatted values, joined with ", ", form the group key.
        /// </summary>
        public virtual string GroupedBy { get; set; }
        /// <summary>
        /// Per group, Header is filled before the nested levels, then Content and Footer after
        /// them, each with the group's first entity and all its entities.
        /// </summary>
        public virtual string Header { get; set; }
        public virtual string Content { get; set; }
        public virtual string Footer { get; set; }
        [SkipPropertyInMapping]
        public virtual string Dummy => null;
    }

    [ClassId("4C8F1E56-9B2A-4D70-A3E6-D5F9C0B2871A")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class TicketAttachmentTemplate : CmpPsevdoOwned<long, TicketTemplate>
    {
        public virtual int Ver { get; set; }
        public virtual string AttachmentFor { get; set; }
        public virtual string Header { get; set; }
    }
}
