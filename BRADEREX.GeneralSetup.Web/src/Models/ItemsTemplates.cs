/*
 * Registers UI metadata for an entity's child collections (bank account identifiers, organization
 * identifiers, addresses, net addresses and phones) as extension methods on ViewModelConfigurator.
 * Each method takes a running property-order counter i, gives each property it orders the current
 * value and advances the counter, then returns the next free number, so callers can chain calls as
 * i = cfg.ConfigureX(expr, i). Two layouts are used. Account identifiers and addresses become
 * nested form panels: an outer PropertyGroup holds the collection and an inner group holds each
 * item's fields, defined through DefineChildItem. Organization identifiers, net addresses and
 * phones become editable grids: DefineTableField sets percentage column widths, and table CRUD
 * rights allow edit, add and delete.
 */
namespace BRADEREX.GeneralSetup.Web.Models
{
	#region

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel.DataAnnotations;
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.GeneralSetup.BL.BankArea;
	using MiroLin.BL;
	using MiroLin.Web;
	using MiroLin.Web.ViewModelConfiguration;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
	using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
	using MiroLin.Web.ViewModelConfiguration.Metadata;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

	#endregion

	public static class ItemsTemplates
	{
		#region AccountingIdentifiers section

		/// <summary>
		/// Configures bank account identifiers.
		/// </summary>
		/// <typeparam name="T">Entity type, with identifiers.</typeparam>
		/// <typeparam name="TId">Entity key type.</typeparam>
		/// <param name="vmConfigurator">The vm configurator.</param>
		/// <param name="propertyExpression">The property expression.</param>
		/// <param name="i">Property number.</param>
		/// <returns>Number of a next available property.</returns>
		public static int ConfigureAccountIdentifiers<T, TId>(
			this ViewModelConfigurator<T, TId> vmConfigurator,
			Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<BankAccountIdentifiersGroup>>> propertyExpression,
			int i)
			where T : class, IEntity<TId>
			where TId : IEquatable<TId>
		{
			// Outer panel that holds the whole identifiers collection. The PanelCustomClass gives
			// it a CSS hook distinct from the inner per-item panel.
			var accIdentifiersGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Identifiers, new TableLayoutBuilder(new PropertiesLayoutBuilder())) {PanelCustomClass = "accIdentifiersGroup"};
			// Inner panel that lays out one identifier item's fields. It passes extra layout
			// arguments, an empty string and false to the builders, unlike the outer group.
			var accIdentifiersCollectionGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Identifiers, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0), "", false) {PanelCustomClass = "accIdentifiersCollectionGroup"};
			// The collection's property name is taken from the expression once. It is then stamped
			// as data_child_collection on the outer group and on the Local, Iban and FreeForm
			// inputs, so markup for those inputs names the collection they belong to.
			string collectionPropertyName = PropertyHelper.GetPropertyName(propertyExpression);
			accIdentifiersGroup.AddContentAttributes(new { data_child_collection = collectionPropertyName}, false);
			// The post-increment gives the collection itself the incoming order value before any
			// of its children. For example, with i = 10 the collection gets 10, the four id fields
			// get 11 to 14, and Local, Iban and FreeForm get 15 to 17. The method then returns 18.
			vmConfigurator.Define(propertyExpression).SetGroup(accIdentifiersGroup).SetCustomType(CustomType.Table).SetPropertyOrder(i++);
			// The back-reference to the parent is excluded from the view model. The cast to
			// IChildEntity is needed because BankAccountIdentifiersGroup is not constrained to
			// that interface in this signature, unlike TAddress in ConfigureOrganisationAddress.
			vmConfigurator.DefineChildItem<BankAccountIdentifiersGroup, T>(propertyExpression, t => ((IChildEntity<T, TId>)t).Owner).SetToSkip();
			// The IdentifierGroup, IbanId, LocalId and FreeFormId key fields all get
			// SetHiddenInput(false, true) and one order number each. They spread over three table
			// columns like the visible fields.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.IdentifierGroup).SetGroup(accIdentifiersCollectionGroup).SetPropertyOrder(i++).SetTableColspan(3).SetHiddenInput(false, true);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.IbanId).SetGroup(accIdentifiersCollectionGroup).SetPropertyOrder(i++).SetTableColspan(3).SetHiddenInput(false, true);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.LocalId).SetGroup(accIdentifiersCollectionGroup).SetPropertyOrder(i++).SetTableColspan(3).SetHiddenInput(false, true);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.FreeFormId).SetGroup(accIdentifiersCollectionGroup).SetPropertyOrder(i++).SetTableColspan(3).SetHiddenInput(false, true);
			// Main is the only child here with no SetPropertyOrder call, so it consumes no number
			// from i. Its tooltip joins three resource strings with newlines and reuses the
			// address-flag texts.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Main).SetGroup(accIdentifiersCollectionGroup).SetDisplayName(BL.SR.Main).SetTableColspan(3)
				.SetLabelTooltip(BRADEREX.GeneralSetup.Web.SR.Tip_AddressFlag + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_AddressFlagDescription + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_RuleNone);
			// Local, Iban and FreeForm differ only in their display name and data_type value
			// (BBAN, IBAN, FreeForm). Each carries the same CSS classes and collection name, so
			// every input of this kind is tagged the same way.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Local).SetGroup(accIdentifiersCollectionGroup).SetDisplayName(BL.SR.Local).SetPropertyOrder(i++).SetTableColspan(3).SetAdditionalHtmlAttributes(
				new { data_type = DetailFieldType.BBAN, @class = "form-control input-block text-box", data_child_collection = collectionPropertyName });
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Iban).SetGroup(accIdentifiersCollectionGroup).SetDisplayName(BL.SR.Iban).SetPropertyOrder(i++).SetTableColspan(3)
				.SetAdditionalHtmlAttributes(new { data_type = DetailFieldType.IBAN, @class = "form-control input-block text-box", data_child_collection = collectionPropertyName});
			vmConfigurator.DefineChildItem(propertyExpression, t => t.FreeForm).SetGroup(accIdentifiersCollectionGroup).SetDisplayName(BL.SR.FreeForm).SetPropertyOrder(i++).SetTableColspan(3)
				.SetAdditionalHtmlAttributes(new { data_type = DetailFieldType.FreeForm, @class = "form-control input-block text-box", data_child_collection = collectionPropertyName});
			// Returns the first order number not used by this collection, ready for the next
			// configured property.
			return i;
		}
		#endregion

		#region Organizations section

		/// <summary>
		/// Configures organization identifiers.
		/// </summary>
		/// <typeparam name="T">Parent entity type</typeparam>
		/// <typeparam name="TId">Parent Id type</typeparam>
		/// <typeparam name="TDetailsId">Detail Id type</typeparam>
		/// <param name="vmConfigurator">The vm configurator.</param>
		/// <param name="propertyExpression">The property expression.</param>
		/// <param name="i">Number of property order.</param>
		/// <returns>Number of next available property.</returns>
		internal static int ConfigureOrganizationIdentifier<T, TId, TDetailsId>(
			this ViewModelConfigurator<T, TId> vmConfigurator,
			Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<OrganizationIdentifier<TDetailsId, T>>>> propertyExpression,
			int i)
			where T : class, IEntity<TId>
			where TId : IEquatable<TId>
			where TDetailsId : IEquatable<TDetailsId>
		{
			// Define is called twice on the same property. The first call sets its order, and the
			// second adds the grid rights, so both settings apply to the one collection
			// definition.
			vmConfigurator.Define(propertyExpression).SetPropertyOrder(i++);
			vmConfigurator.Define(propertyExpression).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete);

			// Column widths are percentages: Main 7, Type 43 and IdentifierCode 45, for 95 in
			// total. Each column also takes the next order value, so with i = 0 the collection
			// gets 0, the columns get 1 to 3, and the method returns 4.
			vmConfigurator.DefineTableField(propertyExpression, t => t.Main).SetTableField(BL.SR.Main, i++,  align: HorizontalAlignment.Center, width: 7, widthType: WidthType.PerCent);
			// The Type and IdentifierCode columns reach through the nested Identifier object
			// rather than reading fields of the item itself.
			vmConfigurator.DefineTableField(propertyExpression, t => t.Identifier.Type).SetTableField(BL.SR.Type, i++, align: HorizontalAlignment.Center, width: 43, widthType: WidthType.PerCent);
			vmConfigurator.DefineTableField(propertyExpression, t => t.Identifier.IdentifierCode).SetTableField(BL.SR.IdentifierCode, i++, align: HorizontalAlignment.Center, width: 45, widthType: WidthType.PerCent);

			return i;
		}

		/// <summary>
		/// Configures organization address.
		/// </summary>
		/// <typeparam name="T">Parent entity type.</typeparam>
		/// <typeparam name="TId">Parent entity Id type.</typeparam>
		/// <typeparam name="TAddress">Address type.</typeparam>
		/// <param name="vmConfigurator">The vm configurator.</param>
		/// <param name="propertyExpression">The property expression.</param>
		/// <param name="i">Number of property order.</param>
		/// <returns>Next available property order</returns>
		internal static int ConfigureOrganisationAddress<T, TId, TAddress>(
			this ViewModelConfigurator<T, TId> vmConfigurator,
			Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<TAddress>>> propertyExpression,
			int i)
			where T : class, IEntity<TId>
			where TId : IEquatable<TId>
			where TAddress : OrganizationAddress<TId, T>, IChildEntity<T, TId>
		{
			// Outer panel for the address collection. Unlike the identifiers panel, it sets no
			// custom CSS class and no data_child_collection attribute.
			var addressGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Addresses, new TableLayoutBuilder(new PropertiesLayoutBuilder()));

			vmConfigurator.Define(propertyExpression).SetGroup(addressGroup).SetCustomType(CustomType.Table).SetPropertyOrder(i++);
			// Because TAddress is constrained to IChildEntity<T, TId>, Owner resolves directly
			// without a cast. It is hidden from the generated view.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Owner).SetToSkip();

			// Per-address panel, built with the same layout arguments as the identifiers inner
			// group.
			var addressCollectionGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Addresses, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0), "", false);

			// Here Main does receive an order number, unlike the bank identifiers' Main. The
			// address takes 14 numbers in all, for the collection plus 13 fields, so with i = 20
			// the method returns 34.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Main).SetGroup(addressCollectionGroup).SetDisplayName(BL.SR.Main)
				.SetTableColspan(3).SetLabelTooltip(BRADEREX.GeneralSetup.Web.SR.Tip_AddressFlag + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_AddressFlagDescription + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_RuleNone).SetPropertyOrder(i++);
			// Most address fields are read through the nested Addr object, while Main and Comment
			// belong to the link item itself.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Type).SetGroup(addressCollectionGroup)
				.SetTableColspan(3).SetLabelTooltip(BL.SR.AddressType + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_AddressTypeDescription + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_RuleSelectFromAvailableValues).SetDisplayName(BL.SR.Type).SetPropertyOrder(i++);
			// The asterisk is only prefixed to the label text. No validation is attached in this
			// call.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Country).SetGroup(addressCollectionGroup).SetDisplayName("*" + BL.SR.Country)
				.SetLabelTooltip(BL.SR.Country + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_CountryDescription + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_RuleSelectFromAvailableValues).SetPropertyOrder(i++);
			// A second definition of the same Country property sets the lookup to show
			// Country.Description instead of the key. It consumes no order number.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Country).SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BL.Country, string>>)(e => e.Description)));
			// Adding the char ' ' to the string inserts a single space between the Zip label and
			// the code tip.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Zip).SetGroup(addressCollectionGroup).SetDisplayName(BL.SR.Zip)
				.SetLabelTooltip(BL.SR.Zip + ' ' + BRADEREX.GeneralSetup.Web.SR.Tip_Code + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_ZipDescription + Environment.NewLine + BRADEREX.GeneralSetup.Web.SR.Tip_RuleOptional)
				.SetPropertyOrder(i++);
			// Province, City, Building and Appartment get no SetTableColspan, while Street, Line1,
			// Line2, Comment and Phone span three columns.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Province).SetGroup(addressCollectionGroup).SetDisplayName(BL.SR.Province)
				.SetPropertyOrder(i++);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.City).SetGroup(addressCollectionGroup).SetDisplayName(BL.SR.City)
				.SetPropertyOrder(i++);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Street).SetGroup(addressCollectionGroup).SetTableColspan(3).SetDisplayName(BL.SR.Street)
				.SetPropertyOrder(i++);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Building).SetGroup(addressCollectionGroup).SetDisplayName(BL.SR.Building)
				.SetPropertyOrder(i++);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Appartment).SetGroup(addressCollectionGroup)
				.SetDisplayName(BL.SR.Appartment).SetPropertyOrder(i++);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Line1).SetGroup(addressCollectionGroup).SetTableColspan(3)
				.SetDisplayName(BL.SR.Line1).SetPropertyOrder(i++);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.Line2).SetGroup(addressCollectionGroup).SetTableColspan(3)
				.SetDisplayName(BL.SR.Line2).SetPropertyOrder(i++);
			// MultilineText makes the comment editor a multi-line text area instead of a
			// single-line input.
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Comment).SetGroup(addressCollectionGroup)
				.SetDataType(DataType.MultilineText).SetDisplayName(BL.SR.Comment).SetTableColspan(3).SetPropertyOrder(i++);
			vmConfigurator.DefineChildItem(propertyExpression, t => t.Addr.PhoneNumber).SetGroup(addressCollectionGroup)
				.SetDisplayName(BL.SR.Phone).SetTableColspan(3).SetPropertyOrder(i++);
			// Returns the counter after the last address field, for the next configured property.
			return i;
		}

		/// <summary>
		/// Configures organization net address.
		/// </summary>
		/// <typeparam name="T">Parent entity type.</typeparam>
		/// <typeparam name="TId">Parent entity id type.</typeparam>
		/// <typeparam name="TDetailsId">Detail id type.</typeparam>
		/// <param name="vmConfigurator">The vm configurator.</param>
		/// <param name="propertyExpression">The property expression.</param>
		/// <param name="i">Number of property order</param>
		/// <returns>Next available property order.</returns>
		internal static int ConfigureNetAddress<T, TId, TDetailsId>(
			this ViewModelConfigurator<T, TId> vmConfigurator,
			Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<NetAddress<TDetailsId, T>>>> propertyExpression,
			int i)
			where T : class, IEntity<TId>
			where TId : IEquatable<TId>
			where TDetailsId : IEquatable<TDetailsId>
		{
			// The first format argument is the literal text "{0}", so the heading comes out as <h4
			// id={0}> followed by the resource text. The id placeholder stays unfilled in this
			// string.
			var netAddressesGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.NetAddresses, new TableLayoutBuilder(new PropertiesLayoutBuilder())) { HtmlString = string.Format("<h4 id={0}> {1} </h4>", "{0}", BRADEREX.GeneralSetup.Web.SR.NetAddresses) };

			// Only the grid columns are placed in netAddressesGroup. The collection definition
			// itself sets an order and a display name but no group.
			vmConfigurator.Define(propertyExpression).SetPropertyOrder(i++).SetDisplayName(BRADEREX.GeneralSetup.Web.SR.NetAddresses);
			vmConfigurator.Define(propertyExpression).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete);
			// Column widths are 7, 15, 35 and 38 percent, for 95 in total. Four columns plus the
			// collection advance i by five.
			vmConfigurator.DefineTableField(propertyExpression, t => t.Main).SetTableField(BL.SR.Main, i++, align: HorizontalAlignment.Center, width: 7, widthType: WidthType.PerCent).SetGroup(netAddressesGroup);
			vmConfigurator.DefineTableField(propertyExpression, t => t.Type).SetTableField(BL.SR.Type, i++, align: HorizontalAlignment.Center, width: 15, widthType: WidthType.PerCent).SetGroup(netAddressesGroup);
			vmConfigurator.DefineTableField(propertyExpression, t => t.Address).SetTableField(BL.SR.Address, i++, align: HorizontalAlignment.Center, width: 35, widthType: WidthType.PerCent).SetGroup(netAddressesGroup);
			vmConfigurator.DefineTableField(propertyExpression, t => t.Comment).SetTableField(BL.SR.Comment, i++, align: HorizontalAlignment.Center, width: 38, widthType: WidthType.PerCent).SetGroup(netAddressesGroup);

			return i;
		}
		#endregion

		#region Contacts section

		/// <summary>
		/// Configures phones.
		/// </summary>
		/// <typeparam name="T">Parent entity type.</typeparam>
		/// <typeparam name="TId">parent entity Id type.</typeparam>
		/// <typeparam name="TDetailsId">Detail Id type.</typeparam>
		/// <param name="vmConfigurator">The vm configurator.</param>
		/// <param name="propertyExpression">The property expression.</param>
		/// <param name="i">Next property order.</param>
		/// <returns>Next available property order.</returns>
		internal static int ConfigurePhones<T, TId, TDetailsId>(
			this ViewModelConfigurator<T, TId> vmConfigurator,
			Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<ContactPhone<TDetailsId, T>>>> propertyExpression,
			int i)
			where T : class, IEntity<TId>
			where TId : IEquatable<TId>
			where TDetailsId : IEquatable<TDetailsId>
		{
			// Heading markup is built the same way as for net addresses, with a literal {0} left
			// in the id.
			var phonesGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Phones, new TableLayoutBuilder(new PropertiesLayoutBuilder())) { HtmlString = string.Format("<h4 id={0}> {1} </h4>", "{0}", BRADEREX.GeneralSetup.Web.SR.Phones) };

			// SetDisplayName is applied twice with the same resource value, so the result equals a
			// single call. Unlike net addresses, the collection itself is also placed in
			// phonesGroup.
			vmConfigurator.Define(propertyExpression).SetPropertyOrder(i++).SetDisplayName(BRADEREX.GeneralSetup.Web.SR.Phones).SetGroup(phonesGroup).SetDisplayName(BRADEREX.GeneralSetup.Web.SR.Phones);
			vmConfigurator.Define(propertyExpression).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanDelete);
			// Widths are Main 15, Type 45 and Phone 7 percent, so these three columns declare 67
			// percent in total. Three columns plus the collection advance i by four.
			vmConfigurator.DefineTableField(propertyExpression, t => t.Main).SetTableField(BL.SR.Main, i++, align: HorizontalAlignment.Center, width: 15, widthType: WidthType.PerCent).SetGroup(phonesGroup);
			vmConfigurator.DefineTableField(propertyExpression, t => t.Type).SetTableField(BL.SR.Type, i++, align: HorizontalAlignment.Center, width: 45, widthType: WidthType.PerCent).SetGroup(phonesGroup);
			vmConfigurator.DefineTableField(propertyExpression, t => t.Phone).SetTableField(BL.SR.Phone, i++, align: HorizontalAlignment.Center, width: 7, widthType: WidthType.PerCent).SetGroup(phonesGroup);

			// Returns the next free order number after the phone grid.
			return i;
		}
		#endregion
	}
}
