/*
 * Specialises the action-aware configurator for entities wrapped in EntityWithExtenders<TEntity,
 * TId>, taking caption ids from the wrapped entity's Id. Its InitializeActions override puts save,
 * save-and-new, comments and, on insert, save-and-clone actions into the model before the base
 * class adds the shared manage, favorites and activation actions. Static helpers turn a map of
 * property expressions to field ids into a map keyed by the text
 * EntityPropertyAttribute.GetPropertyExpression derives. They also look up such a map by
 * reflection on a configurator type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;

namespace MiroLin.Web.ViewModelConfiguration {
	public class ViewModelConfigurator<TEntity, TId> :
		VMConfigurator<MiroLin.BL.EntityWithExtenders<TEntity, TId>, TId>
		where TEntity : class, IEntity<TId>
		where TId : IEquatable<TId> {
		#region base functionality inheritance

		public override string GetCaptionId(object entity) {
			// The selector reaches through the wrapper to the inner entity's Id.
			return GetCaptionIdFromEntity(x => x.Entity.Id, entity);
		}

		#endregion

		#region actions area

		/// <summary>
		/// Customizes actions panel
		/// </summary>
		/// <param name="model">Actions model to customize</param>
		protected override void InitializeActions(
			UserCardActionsModel model, int customAvailability = 0) {
			// Checked here as well because these actions are added before the base call, which
			// repeats the check.
			if (model == null) {
				throw new ArgumentNullException(nameof(model));
			}

			//save button customization
			model
				.AddCardAction<IEditController<TEntity, TId>>(c => c.SaveAndEdit(null), ActionsControllerTypeName
					, ActionsControllerNamespace, ActionsControllerName)
				.SetAvailabilityMode(AvailabilityMode.Always | AvailabilityMode.CreateUpdateActionsSplitCommonScreen | customAvailability)
				.SetDisplayText(() => SR.Apply)
				.SetPrimaryCardButton();

			//save and new button customization
			model
				.AddCardAction<IEditController<TEntity, TId>>(c => c.SaveAndNew(null), ActionsControllerTypeName
					, ActionsControllerNamespace, ActionsControllerName)
				.SetAvailabilityMode(AvailabilityMode.Always | AvailabilityMode.CreateUpdateActionsSplitCommonScreen | customAvailability)
				.SetDisplayText(() => SR.SaveAndNew)
				.SetPrimaryCardButton();

			// Comments is marked ForceShowAction, styled as a secondary button and bound to a
			// named client-side function.
			model
				.AddCardAction<IBaseCommentsController<TId>>(c => c.GetComments(default(TId)),
					ActionsControllerTypeName, ActionsControllerNamespace,
					ActionsControllerName)
				.SetAvailabilityMode(AvailabilityMode.Always | AvailabilityMode.ForceShowAction | customAvailability)
				.SetDisplayText(() => SR.Comments)
				.SetPrimaryCardButton(true, false, "btn-secondary")
				.SetClientFunction("braderex.moduleData[\"braderex.comments\"].showCommentsAction");
			
			// SaveAndClone is added only while the card is being created.
			if (IsForInsert) {
				model
					.AddCardAction<IEditController<TEntity, TId>>(c => c.SaveAndClone(null), ActionsControllerTypeName
						, ActionsControllerNamespace, ActionsControllerName)
					.SetAvailabilityMode(AvailabilityMode.Other | customAvailability)
					.SetDisplayText(() => SR.SaveAndClone)
					.SetPrimaryCardButton();
			}

			// The base actions are added after these, so the save buttons come first in the
			// model's insertion order.
			base.InitializeActions(model, customAvailability);
			return;
		}

		#endregion

		#region delegates definitions

		/// <summary>
		/// Signature of the property selectors used as keys in the batch-update map.
		/// </summary>
		public delegate object PropertyFunc(MiroLin.BL.EntityWithExtenders<TEntity, TId> arg);

		#endregion

		/// <summary>
		/// Get mapping between Expression and corresponded property name
		/// </summary>
		/// <param name="getPropertyExpressionDic">List of expressions</param>
		/// <returns>Mapping between Expression and corresponded property name</returns>
		protected static IDictionary<string, string> GetIdentifierForBatchUpdate(
			IDictionary<Expression<PropertyFunc>, string> getPropertyExpressionDic
			) {
			if (getPropertyExpressionDic == null) {
				throw new ArgumentNullException(nameof(getPropertyExpressionDic));
			}
			// The text of each key's lambda, as produced by ToString, is converted by
			// GetPropertyExpression. Two keys that yield the same text make ToDictionary throw
			// ArgumentException.
			return getPropertyExpressionDic.ToDictionary(kv => EntityPropertyAttribute.GetPropertyExpression(kv.Key.ToString()), kv => kv.Value);
		}

		/// <summary>
		/// Gets list of field identifiers linked to to the properties to be updated for BulkUpdate
		/// </summary>
		/// <param name="vcType">Type of the view model configurator</param>
		/// <returns>List of pairs Client Side Info - Field Id</returns>
		public static IDictionary<string, string> GetIdentifiersForBatchUpdate(Type vcType) {
			// A null type and a type without a matching public static method both yield an empty,
			// read-only dictionary, never null.
			if (vcType == null) {
				return ImmutableDictionary<string, string>.Empty;
			}
			// The name comes from a delegate to GetIdentifierForBatchUpdate, so the lookup follows
			// that method's name. GetMethod throws AmbiguousMatchException if the type has several
			// public static overloads with that name.
			var getPropertiesExpDicMethodInfo =
				vcType.GetMethod(((Func<IDictionary<Expression<PropertyFunc>, string>, IDictionary<string, string>>)GetIdentifierForBatchUpdate).Method.Name, BindingFlags.Public | BindingFlags.Static);
			if (getPropertiesExpDicMethodInfo == null) {
				return ImmutableDictionary<string, string>.Empty;
			}
			// Invoked as a static method with no arguments, and the result is cast to
			// IDictionary<string, string>.
			return (IDictionary<string, string>)getPropertiesExpDicMethodInfo.Invoke(null, null);
		}
	}
}
