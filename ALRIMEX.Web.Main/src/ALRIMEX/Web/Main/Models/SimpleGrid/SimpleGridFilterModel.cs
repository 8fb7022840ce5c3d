/*
 * Quick-filter models for simple grids keep every filter value as a string property so it can bind
 * to the page and round-trip through a filter entity. The non-generic base lists the filter items
 * and checks the required ones. It also builds the values JSON, the dependency JSON and a readable
 * description by reflecting over properties whose names match the items. The generic class loads
 * the strings from a TFilterEntity through Init and turns them back into one through
 * GetFilterEntity. There the subclass fills the entity first, and the profile, default flag and
 * code follow.
 */
namespace ALRIMEX.Web.Main.Models.SimpleGrid {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;

    using AutoMapper;

    using MiroLin.BL;
    using MiroLin.BL.DB;
    using MiroLin.BL.Exceptions;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Serialization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

    public abstract class SimpleGridFilterModel<TFilterEntity> : SimpleGridFilterModel, ISimpleGridFilterModelIniter<TFilterEntity>
        where TFilterEntity : BaseEntityFilterParameters, new() {
        protected abstract TFilterEntity FillFilterEntity(TFilterEntity dest = null);

        /// <summary>
        /// isNew is only applied when no filter is passed; with an existing filter IsNew keeps its
        /// current value, and SetDefaultValues runs only when it is true.
        /// </summary>
        public void Init(TFilterEntity filter, bool isNew) {
            if (filter == null) {
                filter = new TFilterEntity();
                this.IsNew = isNew;
            }
            this.InitByFilterEntity(filter);
        }

        public void Extend(SimpleGridFilterModel<TFilterEntity> qf) {
            // What gets copied from qf depends on the configuration of the global AutoMapper
            // mapper.
            IocContainer.Get<IMapperHelper>().GlobalMapper.Map(qf, this);
        }


        public TFilterEntity GetFilterEntity(TFilterEntity dest = null) {
            TFilterEntity filter = this.FillFilterEntity(dest);

            if (!string.IsNullOrWhiteSpace(this.ProfileId)) {
                // A blank ProfileId leaves Profile as the entity already had it; otherwise the
                // trimmed text is converted to a long and replaced by a repository proxy.
                filter.Profile = IocContainer.Get<IRepository<UserProfile, long>>().GetProxy((long)TypeDescriptor.GetConverter(typeof(long)).ConvertFromInvariantString(this.ProfileId.Trim()));
            }
            // Blank means false; bool.Parse accepts "true" or "false" in any case but throws
            // FormatException for other text such as "1".
            filter.IsDefault = !string.IsNullOrWhiteSpace(this.IsDefault) && bool.Parse(this.IsDefault);
            filter.Code = this.Code;
            return filter;
        }
        protected TEntity GetEntityProxyById<TEntity, TId>(string id)
            where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId> {
            // The id is not trimmed here, and text the TId converter can't read is not caught.
            return IocContainer.Get<IRepository<TEntity, TId>>().GetProxy((TId)TypeDescriptor.GetConverter(typeof(TId)).ConvertFromInvariantString(id));
        }

        /// <summary>
        /// Ids 3 and 7 give "3,7"; when IsNullOrEmpty reports true the result is an empty string,
        /// never null.
        /// </summary>
        protected string FromListToStringIds<TU>(IReadOnlyCollection<IEntity<TU>> ids) {
            if (!ids.IsNullOrEmpty()) {
                return (string.Join(",", ids.Select(c => c.Id).ToArray()));
            }
            return "";
        }
    }

    public abstract class SimpleGridFilterModel : ALRIMEX.Web.Main.Controllers.ReadOnlyController.IFilterModel {
        protected SimpleGridFilterModel() {
            // This virtual call runs from the base constructor, so an override of
            // GetFilterItemsForFill executes before the derived constructor body and must not rely
            // on fields that body sets.
            this.FilterItems = this.GetFilterItemsForFill();
        }

        protected bool IsNew { get; set; }

        /// <summary>
        /// Holds the sequence obtained in the constructor; when that is the iterator of
        /// GetFilterEntityItems, each enumeration creates fresh item objects.
        /// </summary>
        protected IEnumerable<ParamViewItem> FilterItems { get; }

        protected abstract void SetRegularValues<T>(T filter) where T : BaseEntityFilterParameters;

        protected virtual Type GetModelType() {
            return this.GetType();
        }

        protected virtual IEnumerable<ParamViewItem> GetFilterItemsForFill() {
            return this.GetFilterEntityItems();
        }

        protected IEnumerable<ParamViewItem> GetFilterEntityItems() {
            // Items are matched to properties by Name, so Code, ProfileId and IsDefault must stay
            // in step with the properties at the end of this class; IsForSaveAs keeps these three
            // out of the description.
            yield return new ParamViewItem {
                Name = "Code",
                PrmType = typeof(string).FullName,
                Text = MiroLin.BL.SR.Code,
                CssClass = "col-lg-3 col-md-6",
                IsForSaveAs = true,
            };
            yield return new ParamViewItem {
                Name = "ProfileId",
                PropertyPath = (string)new PropertyPathInfo(typeof(UserProfile)),
                Text = MiroLin.Tech.BL.SR.UserProfileLabel,
                CssClass = "portlet-filter-user-profile col-lg-6 col-md-6",
                AdditionalAttributes = "lookupUsePredefindedPrefilter='true'",
                IsForSaveAs = true,
            };
            yield return new ParamViewItem {
                Name = "IsDefault",
                PrmType = typeof(bool).FullName,
                Text = MiroLin.Tech.BL.SR.SetAsDefault,
                CssClass = "col-lg-3 col-md-6 magenta",
                IsForSaveAs = true,
            };
        }

        protected virtual void SetDefaultValues() {
            //no operation
        }

        protected void InitByFilterEntity<T>(T filter) where T : BaseEntityFilterParameters {
            if (filter == null) {
                throw new ArgumentNullException("filter");
            }
            // A missing profile becomes an empty string, and IsDefault is lower-cased so it reads
            // back through bool.Parse in GetFilterEntity.
            this.ProfileId = filter.Profile?.Id.ToStringInvariant() ?? string.Empty;
            this.Code = filter.Code;
            this.IsDefault = filter.IsDefault.ToStringInvariant().ToLowerInvariant();
            this.SetRegularValues(filter);

            // Defaults are applied after the entity's values, so for a new filter they win over
            // what the empty entity held.
            if (this.IsNew) {
                this.SetDefaultValues();
            }
        }

        protected virtual Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies() {
            return new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>();
        }

        public IEnumerable<ParamViewItem> GetItems() {
            return this.FilterItems;
        }

        public string CurrentUserProfilesForPrefilterJSON {
            get; set;
        }

        public string DefaultUserProfileJSON {
            get; set;
        }
        public virtual bool HasEmptyRequiredFilter(out IEnumerable<string> emptyFilters) {
            var messages = new List<string>();
            var filtersWhichHasToBeNonempty =
                this.FilterItems.Where(x => x.IsRequired);
            // Each required item's Name is looked up as a public instance property. A missing
            // property or a null or empty value counts as empty and adds a localized required
            // message with the property caption.
            var selfType = this.GetType();
            var hasEmpty = false;
            foreach (var filterItem in filtersWhichHasToBeNonempty) {
                var itemPropInfo = selfType.GetProperty(filterItem.Name, BindingFlags.Public | BindingFlags.Instance);
                var propValue = itemPropInfo?.GetValue(this)?.ToString();
                if (propValue.IsNullOrEmpty()) {
                    hasEmpty = true;
                    messages.Add(string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, LocalizationHelper.GetPropertyCaption(selfType, filterItem.Name, null, -1, -1, true)));
                }
            }
            emptyFilters = messages;
            return hasEmpty;
        }

        public string GetParamValuesJSON() {
            var bld = PooledStringBuilder.Get(512);
            bld.Append('[');
            foreach (var item in this.GetItems()) {
                var propInfo = this.GetModelType().GetPropertyOrRaise(item.Name);
                object val = propInfo.GetValue(this, null);
                string valStr = null;
                if (val != null) {
                    valStr = val.ToString();
                    if (!string.IsNullOrEmpty(item.PrmType)) {
                        var type = Type.GetType(item.PrmType);
                        // Single-valued enum parameters are written as their underlying number, so
                        // a member with value 2 gives "2"; multi-value enums keep their ToString
                        // text.
                        if (type.IsEnum && !item.AllowMultipleValue) {
                            valStr = Convert.ChangeType(val, type.GetEnumUnderlyingType()).ToString();
                        }
                    }
                }
                bld.Append(@"{
    ""id"": """).Append(item.Name).Append(@""",
    ""value"": ").AppendLine(MiroLin.BL.Serialization.JSON.ToString(valStr)).Append("},");
            }
            bld.Remove(bld.Length - 1, 1);
            bld.Append(']');
            return PooledStringBuilder.GetStringAndRelease(bld);
        }

        public string GetFilterItemsDescription() {
            var sb = PooledLargeStringBuilder.Get(1024);
            foreach (var item in this.GetItems()) {
                // Save-as items, blank values and items with neither a type nor a property path
                // are left out of the description.
                if (item.IsForSaveAs) {
                    continue;
                }
                var propInfo = this.GetModelType().GetPropertyOrRaise(item.Name);
                var val = propInfo.GetValue(this)?.ToString();
                if (string.IsNullOrWhiteSpace(val)) {
                    continue;
                }
                if (string.IsNullOrEmpty(item.PrmType) && string.IsNullOrEmpty(item.PropertyPath)) {
                    continue;
                }
                if (sb.Length > 0) {
                    sb.AppendLine();
                    sb.AppendFormat(Cult.Inv(), "{0} ", MiroLin.Web.SR.And.ToLowerInvariant());
                }

                Type type;
                PropertyPathInfo pathInfo = null;
                if (!string.IsNullOrEmpty(item.PropertyPath)) {
                    pathInfo = new PropertyPathInfo(item.PropertyPath);
                    type = pathInfo.PropertyType;
                } else {
                    type = Type.GetType(item.PrmType);
                }
                // With multiple values allowed, "1;2" or "1,2" is described with the In operator,
                // while "1" uses Equal.
                var useInValue = item.AllowMultipleValue && val.Split(new[] { ',', ';' }).Length > 1;
                var valDescr = BuildFilterExpression.GetFilterOperatorAndValueDescription(val, useInValue ? FilterOperator.In : FilterOperator.Equal,
                    type, item.AllowMultipleValue, (string)pathInfo, ColumnFunction.None);

                sb.AppendFormat(Cult.Inv(), "{0} {1}", item.Text, valDescr);
            }
            if (sb.Length > 0) {
                return PooledStringBuilder.GetStringAndRelease(sb);
            }
            // When no item added text, the builder is freed and the SelectAll resource is returned
            // instead.
            PooledStringBuilder.Free(sb);
            return MiroLin.Web.SR.SelectAll;
        }

        public string GetDependenciesJSON() {
            var sb = PooledStringBuilder.Get(512).Append('{');
            // Writes one key per dictionary entry, whose array lists each target name,
            // sub-property path and operator; with the default empty dependencies the result is
            // "{}".
            foreach (var kv in this.GetDependencies()) {
                sb.Append('"').Append(kv.Key).Append("\": [");
                foreach (var depProp in kv.Value) {
                    sb.Append(@"{ ""targetname"": """).Append(depProp.Item1).Append(@""", subproperty: [")
                        .Append(MiroLin.BL.Serialization.JSON.ToString((string)depProp.Item2)).Append(@"], operator: """).Append(depProp.Item3.ToStringEnum()).Append(@""" },");
                }
                sb.TrimEnd(',');
                sb.Append("],");
            }
            sb.TrimEnd(',');
            sb.Append('}');
            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        public string ProfileId {
            get; set;
        }
        public string IsDefault {
            get; set;
        }
        public string Code {
            get; set;
        }
    }
}
