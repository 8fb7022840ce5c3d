/*
 * Holds the from and to sides of an intercompany payment, each a Company paired with an
 * Account2Cash, with display names taken from SR resources.
 */
using MiroLin.BL;
using BRADEREX.Cash.BL.Data.Transaction;
using NHibernate.Mapping.ByCode.Conformist;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentParticipants : TransactionParticipants
    {
        [Display(Name = "CmpFrom", ResourceType = typeof(SR))]
        public virtual Company From { get; set; }

        [Display(Name = "AccountFrom", ResourceType = typeof(SR))]
        public virtual Account2Cash AcFrom { get; set; }

        [Display(Name = "CmpTo", ResourceType = typeof(SR))]
        public virtual Company To { get; set; }

        [Display(Name = "AccountTo", ResourceType = typeof(SR))]
        public virtual Account2Cash AcTo { get; set; }
    }

    public class IntercoPaymentParticipantsNHibMap : ComponentMapping<IntercoPaymentParticipants>
    {
        public IntercoPaymentParticipantsNHibMap()
        {
            // The two account properties are excluded from this NHibernate component mapping. The
            // company properties get no explicit rule here.
            this.NotMapped(x => x.AcFrom);
            this.NotMapped(x => x.AcTo);
        }
    }
}
