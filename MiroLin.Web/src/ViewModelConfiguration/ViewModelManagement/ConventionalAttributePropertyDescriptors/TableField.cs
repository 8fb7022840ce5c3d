namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    using System;
    using System.Collections.Generic;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;

    /// <summary>
    /// Field in the table
    /// </summary>
	public class TableField : IComparable
    {
        /// <summary>
        /// Table field name
        /// </summary>
		public const string FIELD_NAME = "FieldName_";

        /// <summary>
        /// Table field name separator
        /// </summary>
		public const string FIELD_NAME_SEPARATOR = "__";

        /// <summary>
        /// Table field display name
        /// </summary>
		public const string DISPLAY_FIELD_NAME = "_DisplayName";

        /// <summary>
        /// Table field order
        /// </summary>
		public const string FIELD_ORDER = "_Order";

        /// <summary>
        /// Table field editable
        /// </summary>
		public const string FIELD_EDITABLE = "_Editable";

        /// <summary>
        /// Table field width
        /// </summary>
		public const string FIELD_WIDTH = "_Width";

        /// <summary>
        /// Table field width type
        /// </summary>
		public const string FIELD_WIDTH_TYPE = "_WidthType";

        /// <summary>
        /// Table field align
        /// </summary>
		public const string FIELD_ALIGN = "_Align";

        /// <summary>
        /// Table field type
        /// </summary>
		public const string FIELD_TYPE = "_Type";

        /// <summary>
        /// Table field sortable
        /// </summary>
		public const string FIELD_SORTABLE = "_Sortable";

        /// <summary>
        /// Table field format
        /// </summary>
		public const string FIELD_FORMAT = "_Format";

        /// <summary>
        /// Table field validation
        /// </summary>
		public const string FIELD_KENDOVALIDATION = "_KendoValidation";

        /// <summary>
        /// Table field validation message
        /// </summary>
		public const string FIELD_KENDOVALIDATIONMSG = "_KendoValidationMsg";

        /// <summary>
        /// Table field decimals
        /// </summary>
		public const string FIELD_DESIMALS = "_Decimals";

	    /// <summary>
	    /// Table field lookup display path
	    /// </summary>
	    public const string FIELD_LOOKUP_DISPLAYPATH = "_LookupDisplaypath";

	    /// <summary>
        /// Table field default value
        /// </summary>
        public const string FIELD_DEFAULT_VALUE = "_DefaultValue";

        /// <summary>
        /// Table field custom template
        /// </summary>
        public const string FIELD_CUSTOM_TEMPLATE = "_CustomTemplate";

        /// <summary>
        /// Table field's dependent filters
        /// </summary>
        public const string FIELD_DEPENDENT_FILTERS = "_DependentFilters";

        /// <summary>
        /// Table field lookup prefilter
        /// </summary>
        public const string FIELD_LOOKUP_PREFILTER = "_LookupPrefilter";

        /// <summary>
        /// Field change handler
        /// </summary>
        public const string FIELD_CHANGE_HANDLER = "_ChangeHandler";

        /// <summary>
        /// Field is hidden
        /// </summary>
        public const string FIELD_HIDDEN = "_Hidden";

        /// <summary>
        /// Table field name
        /// </summary>
		internal string Name { get; set; }

        /// <summary>
        /// Table field display name
        /// </summary>
		internal string DisplayName { get; set; }

        /// <summary>
        /// Table field order
        /// </summary>
		public int? Order { get; set; }

        /// <summary>
        /// Table field editable
        /// </summary>
		internal bool? Editable { get; set; }
        
        /// <summary>
        /// Table field default value
        /// </summary>
        internal string DefaultValue { get; set; }

        /// <summary>
        /// Table field width
        /// </summary>
		internal decimal? Width { get; set; }

        /// <summary>
        /// Table field align
        /// </summary>
		internal HorizontalAlignment? Align { get; set; }

        /// <summary>
        /// Table field width type
        /// </summary>
		internal WidthType WidthType { get; set; }

        /// <summary>
        /// Table field type
        /// </summary>
		internal DetailFieldType? Type { get; set; }

        /// <summary>
        /// Table field sortable
        /// </summary>
		internal bool? Sortable { get; set; }

        /// <summary>
        /// Table field format
        /// </summary>
		internal string Format { get; set; }

        /// <summary>
        /// Table field validation
        /// </summary>
		internal string KendoValidation { get; set; }

        /// <summary>
        /// Table field validation message
        /// </summary>
        internal Func<string> KendoValidationMessage { get; set; }

        /// <summary>
        /// Table field decimals
        /// </summary>
		internal int? Decimals { get; set; }

        /// <summary>
        /// Lookup display path. It takes no part in CompareTo, Equals or GetHashCode, so two fields
        /// that differ only here count as equal.
        /// </summary>
        internal PropertyPathInfo LookupDisplayPath { get; set; }

        /// <summary>
        /// Table field custom template
        /// </summary>
        public CustomTemplate CustomTemplate { get; set; }

        /// <summary>
        /// Fields and filters that will be injected as url params when loading lookup prefilter
        /// </summary>
        public IDictionary<PropertyPathInfo, PropertyFilter> DependentFilters { get; set; }

        /// <summary>
        /// Lookup prefilter
        /// </summary>
        public EntityFilterParameters LookupPrefilter { get; set; }

        /// <summary>
        /// Field's change handler function
        /// </summary>
        public string ChangeHandler { get; set; }

        /// <summary>
        /// Field's hidden property
        /// </summary>
        public bool? Hidden { get; set; }

        /// <summary>
        /// Compares to
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The comparison result
        /// </returns>
		public int CompareTo(object obj)
        {
            // The "as" cast yields null for a null argument and for any object that is not a
            // TableField, so both go to the branch below.
            TableField item = obj as TableField;
            // ReferenceEquals is used instead of == because the overloaded == calls Equals, which
            // calls CompareTo, and that would recurse without end.
            if (ReferenceEquals(item, null))
            {
                // Any instance sorts after null and after objects of other types.
                return 1;
            }

            // The result adds up one term for each of Name, DisplayName, Format, Order, Editable,
            // Width, WidthType, Align, Type and Sortable. LookupDisplayPath, DefaultValue,
            // KendoValidation, Decimals, CustomTemplate, DependentFilters, LookupPrefilter,
            // ChangeHandler and Hidden never affect it. Strings are compared ordinally, so the
            // culture does not matter. Missing nullable values count as zero or false, and Width
            // is truncated to an integer, so 12.7 counts as 12.
            return string.CompareOrdinal(this.Name, item.Name)
                + string.CompareOrdinal(this.DisplayName, item.DisplayName)
                + string.CompareOrdinal(this.Format, item.Format)
                + ((this.Order ?? 0) - (item.Order ?? 0))
                + (this.Editable.GetValueOrDefault().GetHashCode() - item.Editable.GetValueOrDefault().GetHashCode())
                + ((int)Math.Truncate(this.Width ?? 0M) - (int)Math.Truncate(item.Width ?? 0M)) + ((int)this.WidthType - ((int)item.WidthType))
                + ((int)(this.Align ?? 0) - (int)(item.Align ?? 0))
                + ((int)(this.Type ?? 0) - (int)(item.Type ?? 0))
                + (this.Sortable.GetValueOrDefault().GetHashCode() - item.Sortable.GetValueOrDefault().GetHashCode());
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The value indicating whether both object are equal
        /// </returns>
		public override bool Equals(object obj)
        {
            // Equality means exactly that CompareTo returns zero. It therefore covers only the
            // members listed in CompareTo, and a null or non-TableField argument is never equal.
            return this.CompareTo(obj) == 0;
        }

        /// <summary>
        /// Gets hash code
        /// </summary>
        /// <returns>
        /// The hash code
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is built from the same members that CompareTo uses. Nulls map to fixed
            // constants: Order and Width become 1, and Align and Type become 0, each with 1 added.
            // Width is truncated, so widths of 12.2 and 12.9 hash alike.
            return GetStrHashCode(this.Name) + GetStrHashCode(this.DisplayName) + GetStrHashCode(this.Format)
                + GetBoolHashCode(this.Editable) + GetBoolHashCode(this.Sortable) + (this.Order ?? 1)
                + (int)Math.Truncate(this.Width ?? 1) + (int)this.WidthType + 1 + (int)(this.Align ?? 0) + 1 + (int)(this.Type ?? 0) + 1;
        }

        /// <summary>
        /// Null, empty and whitespace-only strings all hash to 1, so "" and "  " contribute the
        /// same amount.
        /// </summary>
        private static int GetStrHashCode(string str)
        {
            // Uses the runtime string hash, so the value is not stable across processes and must
            // not be persisted.
            return !string.IsNullOrWhiteSpace(str) ? str.GetHashCode() : 1;
        }

        /// <summary>
        /// Maps a nullable flag to 1 or 2 so that false is always distinguished.
        /// </summary>
        private static int GetBoolHashCode(bool? flag)
        {
            // ?? binds tighter than ?:, so this reads (flag ?? true) ? 1 : 2. Null and true give
            // 1, and false gives 2.
            return flag ?? true ? 1 : 2;
        }

        #region Operator overloading

        /// <summary>
        /// Equals Operator
        /// </summary>
        /// <param name="left">
        /// The left operand.
        /// </param>
        /// <param name="right">
        /// The right operand.
        /// </param>
        /// <returns>
        /// The value indicating whether both operands are equal
        /// </returns>
        public static bool operator ==(TableField left, TableField right)
        {
            // Two nulls are equal, and a null left is never equal to a non-null right. A non-null
            // left defers to Equals, which also covers a null right.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        /// <summary>
        /// Not Equals Operator
        /// </summary>
        /// <param name="left">
        /// The left operand.
        /// </param>
        /// <param name="right">
        /// The right operand.
        /// </param>
        /// <returns>
        /// The value indicating whether both operands are not equal
        /// </returns>
        public static bool operator !=(TableField left, TableField right)
        {
            // Defined through == so that the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Less Than Operator
        /// </summary>
        /// <param name="left">
        /// The left operand.
        /// </param>
        /// <param name="right">
        /// The right operand.
        /// </param>
        /// <returns>
        /// The value indicating whether less than operator is applied
        /// </returns>
        public static bool operator <(TableField left, TableField right)
        {
            // Null sorts before every non-null field, and null < null is false.
            return !ReferenceEquals(left, null) ? left.CompareTo(right) < 0 : !ReferenceEquals(right, null);
        }

        /// <summary>
        /// Less Than Or Equal To Operator
        /// </summary>
        /// <param name="left">
        /// The left operand.
        /// </param>
        /// <param name="right">
        /// The right operand.
        /// </param>
        /// <returns>
        /// The value indicating whether less than or equal to operator is applied
        /// </returns>
        public static bool operator <=(TableField left, TableField right)
        {
            // A null left is always less than or equal to anything, including null.
            return ReferenceEquals(left, null) || left.CompareTo(right) <= 0;
        }

        /// <summary>
        /// Greater than Operator
        /// </summary>
        /// <param name="left">
        /// The left operand.
        /// </param>
        /// <param name="right">
        /// The right operand.
        /// </param>
        /// <returns>
        /// The value indicating whether greater than operator is applied
        /// </returns>
        public static bool operator >(TableField left, TableField right)
        {
            // A null left is never greater, and a non-null left is greater than a null right
            // because CompareTo returns 1.
            return !ReferenceEquals(left, null) && left.CompareTo(right) > 0;
        }

        /// <summary>
        /// Greater than or equal to operator
        /// </summary>
        /// <param name="left">
        /// The left operand.
        /// </param>
        /// <param name="right">
        /// The right operand.
        /// </param>
        /// <returns>
        /// The value indicating whether greater than or equal to operator is applied
        /// </returns>
        public static bool operator >=(TableField left, TableField right)
        {
            // A null left is greater than or equal to the right only when the right is also null.
            return !ReferenceEquals(left, null) ? left.CompareTo(right) >= 0 : ReferenceEquals(right, null);
        }

        #endregion
    }
}
