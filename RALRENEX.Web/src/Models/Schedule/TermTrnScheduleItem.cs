using System.Web;

namespace RALRENEX.Web.Models.Schedule
{
    /// <summary>
    /// One schedule row; adds the row's annuity amount and amortization rate to the base payment
    /// item fields.
    /// </summary>
    public class TermTrnScheduleItem : BasePaymentScheduleItem
    {
        #region Properties

        // Use the ScheduleItemMetadata to declare Metadata for properties in this model

        /// <summary>
        /// Gets or sets the Annuity
        /// </summary>
        public virtual decimal Annuity { get; set; }

        /// <summary>
        /// Gets or sets the AmortizationRate
        /// </summary>
        public virtual decimal AmortizationRate { get; set; }
        #endregion

    }
}
