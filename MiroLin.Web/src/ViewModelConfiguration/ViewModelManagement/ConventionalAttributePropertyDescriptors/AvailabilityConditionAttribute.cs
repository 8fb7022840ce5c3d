/*
 * Attaches the settings for a value-date lookup to a property's metadata. Two extension methods
 * set the property's data type to "AvailabilityCondition" and add an
 * AvailabilityConditionPropertyAttribute. The attribute has two constructors: one fills the
 * branch, bank and calendar selectors, and the other fills the flow code and account selectors;
 * every selector a constructor does not fill is set to an empty string. Process later stores the
 * attribute in the metadata's AdditionalValues under KEY_NAME, so a view can read the selectors,
 * the flags and the fixed Url from there.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class AvailabilityConditionPropertyAttribute : Attribute, IMetadataAttribute
    {
        public const String KEY_NAME = "AvailabilityConditionPropertyAttribute";

        public String TrxDateSelector { get; set; }
        public String RelationClass { get; set; }

        public String FlowCodeIdSelector { get; set; }
        public String AccountIdSelector { get; set; }

        public String BranchIdSelector { get; set; }
        public String BankIdSelector { get; set; }
        public String CompanyIdSelector { get; set; }

        public String CalendarIdSelector { get; set; }

        public String Url { get; set; }

        public Boolean PostWhenAllFilled { get; set; }

        public Boolean ManualValueDatePriority { get; set; }

        /// <summary>
        /// Branch, bank and calendar form. The transaction date and relation class are stored
        /// exactly as passed, with no "#" added and no whitespace check. The company, flow code and
        /// account selectors are set to empty strings.
        /// </summary>
        internal AvailabilityConditionPropertyAttribute(
            String trxDate,
            String relationClass,
            String branch,
            String bank,
            String calendar,
            Boolean postWhenAllFieldsFilled =false,
            Boolean manualValueDatePriority = false)
        {
            TrxDateSelector = trxDate;
            RelationClass = relationClass;

            FlowCodeIdSelector = String.Empty;
            AccountIdSelector = String.Empty;

            CompanyIdSelector = String.Empty;

            // A blank name gives an empty selector, and any other name becomes an id selector. For
            // example, "BranchId" gives "#BranchId", while null or "  " gives "".
            BranchIdSelector = String.IsNullOrWhiteSpace(branch) ? String.Empty : "#" + branch;
            BankIdSelector = String.IsNullOrWhiteSpace(bank) ? String.Empty : "#" + bank;
            Url = "/cash/AvailabilityCondition/GetValueDate";
            PostWhenAllFilled = postWhenAllFieldsFilled;
            CalendarIdSelector = String.IsNullOrWhiteSpace(calendar) ? String.Empty : "#" + calendar;
            ManualValueDatePriority = manualValueDatePriority;
        }

        /// <summary>
        /// Flow code and account form. It has no defaults, so every caller supplies both flags, and
        /// it leaves the branch, bank, company and calendar selectors empty.
        /// </summary>
        internal AvailabilityConditionPropertyAttribute(
            String trxDate,
            String relationClass,
            String flowcode,
            String account,
            Boolean postWhenAllFieldsFilled,
            Boolean manualValueDatePriority)
        {
            TrxDateSelector = trxDate;
            RelationClass = relationClass;

            FlowCodeIdSelector = String.IsNullOrWhiteSpace(flowcode) ? String.Empty : "#" + flowcode;
            AccountIdSelector = String.IsNullOrWhiteSpace(account) ? String.Empty : "#" + account;

            BranchIdSelector = String.Empty;
            BankIdSelector = String.Empty;
            CompanyIdSelector= String.Empty;

            Url = "/cash/AvailabilityCondition/GetValueDate";
            PostWhenAllFilled = postWhenAllFieldsFilled;
            CalendarIdSelector = String.Empty;
            ManualValueDatePriority = manualValueDatePriority;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // AdditionalValues is a dictionary, so a second Process call on the same metadata
            // throws an ArgumentException for the duplicate key.
            metadata.AdditionalValues.Add(KEY_NAME, this);
        }
    }

    public static class AvailabilityConditionDescriptor
    {
        public static PropertyMetadataDescriptor SetAvailabilityConditionProperty(
            this PropertyMetadataDescriptor propertyDescriptor,
            String trxDateClass,
            String relationClass,
            String branch,
            String bank,
            String calendar)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // AddAttribute runs on the descriptor that SetDataType returns. The constructor's
            // defaults leave PostWhenAllFilled and ManualValueDatePriority false.
            MSDataAnnotationsPropertyDescriptors.DataTypePropertyDescriptor.SetDataType(
                propertyDescriptor,
                "AvailabilityCondition")
                .AddAttribute(new AvailabilityConditionPropertyAttribute(trxDateClass, relationClass, branch, bank, calendar));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetAvailabilityConditionPropertyForCashFlow(
            this PropertyMetadataDescriptor propertyDescriptor,
            String trxDateClass,
            String relationClass,
            String flowcode,
            String account)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // The cash-flow form always passes true for both PostWhenAllFilled and
            // ManualValueDatePriority.
            MSDataAnnotationsPropertyDescriptors.DataTypePropertyDescriptor.SetDataType(
                propertyDescriptor,
                "AvailabilityCondition")
                .AddAttribute(new AvailabilityConditionPropertyAttribute(trxDateClass, relationClass, flowcode, account, true, true));
            return propertyDescriptor;
        }
    }
}
