/*
 * Sets up filtering and sorting for one Kendo grid column of the read-only model. It works from
 * the column's property path, its displayed CLR type, its aggregate and the model's _showMode and
 * EntityType. ConfigureColumnFiltering either turns filtering off or installs row-mode filters:
 * localized operator lists, a default operator, an input delay and a cell editor template picked
 * by type. AddColFiltersIfPropCanBeNull adds the null and not-null operators for those lists when
 * the property can be null. ConfigureColumnSorting only ever turns sorting off, and otherwise
 * leaves the builder's default in place.
 */
namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using MiroLin.BL;
	using ALRIMEX.Web.Main.Models.FilterGridModel;
	using MiroLin.Web.GridConfiguration;
	using MiroLin.BL.Direction;
	using MiroLin.BL.Serialization;
	using MiroLin.BL.UDF;
	using MiroLin.Tools;
	using Kendo.Mvc.UI;
	using Kendo.Mvc.UI.Fluent;
	using MiroLin.Tech.BL;
	using SR = MiroLin.BL.SR;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.UDF;

	public partial class BaseReadOnlyModel<TEntity, TId>: BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
		where TEntity: IEntity<TId>
		where TId: IEquatable<TId>
	{
		protected virtual void ConfigureColumnFiltering(GridBoundColumnBuilder<object> colBuilder, PropertyPathInfo propertyPath,
			PropertyPathInfo replacedPpi, bool isColumnExpression, AggregateFunction aggregate, Type columnType)
		{
			if(colBuilder == null) {
				throw new ArgumentNullException(nameof(colBuilder));
			}

			if(propertyPath is null) {
				throw new ArgumentNullException(nameof(propertyPath));
			}

			// This is computed from the original path, before any replacement below. Example: a
			// long property shown in a string column gives true, so the default operator becomes
			// "eq" rather than "contains", and no numeric textbox template is set.
			bool isLongConvertedToString = propertyPath.PropertyType == typeof(long) && columnType == typeof(string);

			// With a replacement path, the column is filterable only if the original path lists
			// filterable subfields. All later checks then read the replacement path.
			if(replacedPpi is not null) {
				if(propertyPath.FilterableSubfields.IsNullOrEmpty()) {
					colBuilder.Filterable(f => { f.Enabled(false); });

					return;
				} else {
					propertyPath = replacedPpi;
				}
			}

			bool isEnumExt = propertyPath.PropertyEntityType.IsEnumExt();

			// Filtering is disabled in any of these cases: a show mode outside
			// _filterableShowModes, a detail property that is neither an expression nor
			// aggregated, an indirect-reference root while the grid's own entity is not one, or a
			// TimeSpan column.
			if(!_filterableShowModes.Contains(_showMode) || propertyPath.IsFromDetail && !isColumnExpression && aggregate == AggregateFunction.None ||
				!MappingConvention.IsIndirectReference(EntityType, false) && MappingConvention.IsIndirectReference(propertyPath.RootEntityType, true) || columnType == typeof(TimeSpan)) {
				colBuilder.Filterable(f => {f.Enabled(false); });
			} else {
				colBuilder
					.Filterable(f => {
						f.Mode(GridFilterMode.Row)
							.Messages(msg => {
								msg.IsTrue(MiroLin.Tech.BL.SR.GridFilterIsTrue).IsFalse(MiroLin.Tech.BL.SR.GridFilterIsFalse);
							})
							.Operators(op => {
								op.ForString(strOperatorsBuilder => {
									// The same prefix string is put before every operator label
									// here and is also passed to AddColFiltersIfPropCanBeNull.
									strOperatorsBuilder.IsEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.Equal).IsNotEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.NotEqual);

									// Enum-like string columns keep only equal and not-equal. This
									// early return also skips the null operators.
									if(isEnumExt) {
										return;
									}

									strOperatorsBuilder
											.EndsWith("E7871885185E4017A7B905B5D836EE41" + SR.EndsWith).StartsWith("E7871885185E4017A7B905B5D836EE41" + SR.StartsWith)
											.Contains("E7871885185E4017A7B905B5D836EE41" + SR.Contains).DoesNotContain("E7871885185E4017A7B905B5D836EE41" + SR.DoesNotContain);

									AddColFiltersIfPropCanBeNull(strOperatorsBuilder, "E7871885185E4017A7B905B5D836EE41", propertyPath.CanBeNull);
								}).ForDate(dateOperatorsBuilder => {
									dateOperatorsBuilder.IsEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.Equal)
											.IsNotEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.NotEqual)
											.IsGreaterThan("E7871885185E4017A7B905B5D836EE41" + SR.GreaterThan)
											.IsGreaterThanOrEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.GreaterThanOrEqual)
											.IsLessThan("E7871885185E4017A7B905B5D836EE41" + SR.LessThan)
											.IsLessThanOrEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.LessThanOrEqual);

									AddColFiltersIfPropCanBeNull(dateOperatorsBuilder, "E7871885185E4017A7B905B5D836EE41", propertyPath.CanBeNull);
								}).ForEnums(e => {
									e.IsEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.Equal)
											.IsNotEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.NotEqual);
								}).ForNumber(numOperatorsBuilder => {
									numOperatorsBuilder
											.IsEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.Equal)
											.IsNotEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.NotEqual)
											.IsGreaterThan("E7871885185E4017A7B905B5D836EE41" + SR.GreaterThan)
											.IsGreaterThanOrEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.GreaterThanOrEqual)
											.IsLessThan("E7871885185E4017A7B905B5D836EE41" + SR.LessThan)
											.IsLessThanOrEqualTo("E7871885185E4017A7B905B5D836EE41" + SR.LessThanOrEqual);

									AddColFiltersIfPropCanBeNull(numOperatorsBuilder, "E7871885185E4017A7B905B5D836EE41", propertyPath.CanBeNull);
								});
							}).Cell(c => {
								// Only true string columns default to "contains". Long-as-string
								// and enum-like columns default to "eq".
								var defaultOperator = (columnType == typeof(string)) && !isLongConvertedToString && !isEnumExt ? "contains" : "eq";
								c.Operator(defaultOperator)
									.Delay(500d);

								string filterTemplate;

								// A template from the entity configuration takes priority over
								// every type-based template below.
								if(GridFilterHelper.TryGetTemplateByEntityConfiguration(propertyPath, columnType, out filterTemplate)) {
									c.Template(filterTemplate);
								} else {
									// Only dates that carry a time get a date-time picker; plain
									// dates keep the default editor.
									if(columnType == typeof(DateTime) && propertyPath.PropertyEntityType.IsDateWithTime(propertyPath.PropertyName)) {
										c.Template("function(e){ e.element.kendoDateTimePicker();}");
									} else if(MappingConventionChecks.IsIntegral(isLongConvertedToString ? typeof(long) : columnType)) {
										// Long-as-string columns match this integral branch but
										// get no template, so they also never reach the enum
										// branch.
										if(!isLongConvertedToString) {
											c.Template("function(e) { e.element.kendoNumericTextBox({ format: '#'})}");
										}
									} else if(propertyPath.PropertyType.IsEnumExt() || propertyPath.PropertyEntityType.IsEnumExt()) {
										string additionalParams = null;

										if(propertyPath.PropertyType.IsDefined(typeof(DirectionEnumAttribute))) {
											// The converter type is the generic argument of
											// IDirectionConverter<>. That interface is taken from
											// the grid entity when it implements it, otherwise
											// from the property's entity type. Activator needs a
											// parameterless constructor.
											Type entityType = EntityType.IsGenericInterfaceImplementation(typeof(IDirectionConverter<>)) ? EntityType : propertyPath.PropertyEntityType;
											Type directionConverter = entityType.GetImplementedGenericInterface(typeof(IDirectionConverter<>)).GetGenericArguments()[0];
											var converter = (IDirectionConverter)Activator.CreateInstance(directionConverter);
											List<string> data = new List<string>();

											foreach(var direction in Enum.GetValues(propertyPath.PropertyType)) {
												// The (Byte) cast unboxes the enum value, so its
												// underlying type must be byte or it throws.
												// Example: value 1 with converter text "In" gives "{
												// text: 'In', value: 1 }".
												data.Add("{ text: '" + converter.GetTrxDirectionEnumValue((Byte)direction) + "', value: " + ((Byte)direction).ToStringInvariant() + " }");
											}

											additionalParams = ", dataSource: [" + string.Join(",", data) + "]";
										} else if(propertyPath.PropertyEntityType.IsImplementInterface(typeof(ITypeAsEnum))) {
											var customEnumKeyValues = JSON.SerializeObject(TypeAsEnumHelper.GetKeyValuePairs(propertyPath.PropertyEntityType)
												.Select(x => new { text = x.Value, value = x.Key }).ToList());

											additionalParams = ", dataSource: " + customEnumKeyValues;
										}

										// When neither source produced data, no combo box template
										// is set and the default editor stays.
										if(!additionalParams.IsNullOrEmpty()) {
											c.Template("function(e) { e.element.kendoComboBox({" +
												" syncValueAndText: false, autoWidth: true, " +
												" dataTextField: 'text', dataValueField: 'value', valuePrimitive: true" + additionalParams + "})}");
										}
									}
								}
							});

						string uiFunctionName = null;

						// Both nullable and non-nullable DateTime columns get the shared
						// client-side date UI handler.
						if(columnType == typeof(DateTime) || columnType == typeof(DateTime?)) {
							uiFunctionName = "braderex.moduleData[\"braderex.filteringRow\"].instance.gridFilterRowDateUIHandler()";
						}

						if(!string.IsNullOrEmpty(uiFunctionName)) {
							f.UI(uiFunctionName);
						}
					});
			}
		}

		/// <summary>
		/// The parameter is dynamic because the string, date and number operator builders are
		/// different types. The calls bind at run time, so each builder must expose IsNull and
		/// IsNotNull.
		/// </summary>
		private static void AddColFiltersIfPropCanBeNull(dynamic operatorsBuilder, string confirmationPrefix, bool canBeNull)
		{
			if(!canBeNull) {
				return;
			}

			operatorsBuilder.IsNull(confirmationPrefix + SR.Null).IsNotNull(confirmationPrefix + SR.NotNull);
		}

		protected virtual void ConfigureColumnSorting(GridBoundColumnBuilder<object> colBuilder, PropertyPathInfo propertyPath, AggregateFunction aggregate, IEntityViewColumnConfig calcColumnConfig)
		{
			if(colBuilder == null) {
				throw new ArgumentNullException(nameof(colBuilder));
			}

			if(propertyPath is null) {
				throw new ArgumentNullException(nameof(propertyPath));
			}

			// Sorting is turned off outside plain Grid mode, for non-aggregated detail properties,
			// for indirect-reference roots other than the grid's own entity, for paths with a
			// StructureId, and for calculated columns marked non-sortable. Otherwise the builder
			// is left untouched.
			if(_showMode != GridShowMode.Grid || (propertyPath.IsFromDetail && aggregate == AggregateFunction.None) || (propertyPath.RootEntityType != EntityType && MappingConvention.IsIndirectReference(propertyPath.RootEntityType, true))
				|| propertyPath.StructureId.HasValue || (calcColumnConfig != null && !calcColumnConfig.IsSortable)) {
				colBuilder.Sortable(false);
			}
		}
	}
}
