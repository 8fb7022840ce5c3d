/*
 * Extends the fluent NHibernate Validator definition with the rule kinds this code base adds:
 * indexes and unique indexes, empty collections, comparisons, relations between two properties,
 * and conditional chains. The constructor fetches the entity configuration for T before any rule
 * is defined. Each Define method turns a member-access lambda into a member with
 * TypeUtils.DecodeMemberAccessExpression and attaches a custom attribute. It returns a chainable
 * constraint so that callers can add a message or tags to that attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Util;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation.CustomValidation.ConditionalValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.EmptinessValidation;
using MiroLin.BL.Validation.CustomValidation.RelationshipValidation;
using MiroLin.BL.Validation.CustomValidation.UniqueValidation;
using Impl = NHibernate.Validator.Cfg.Loquacious.Impl;

namespace MiroLin.BL.Validation
{
	public class ValidationDefEx<T> : ValidationDef<T> where T : class
	{
		protected ValidationDefEx()
		{
			// The result is discarded; the call is made only for what it does as a side effect.
			EntityConfiguration.EntityConfigurationHelper.GetConfiguration(typeof(T));
		}

		protected IIndexConstraints<T, IComparable> DefineIndex(Expression<Func<T, IComparable>> property)
		{
			return new IndexConstraints<T, IComparable>(this, TypeUtils.DecodeMemberAccessExpression(property));
		}

		/// <summary>
		/// Tagged with the BL-only contexts, so the uniqueness rule runs only when validation asks
		/// for those tags. Properties that share a compositePropName form one composite key; with
		/// null, the property stands alone.
		/// </summary>
		public IChainableConstraint<IIndexConstraints<T, IComparable>> DefineUniqueIndex(Expression<Func<T, IComparable>> property, string compositePropName = null)
		{
			return DefineIndex(property).UniqueComposite(compositePropName).WithTags(ValidationContexts.FOR_BL_ONLY_ARR);
		}

		public IChainableConstraint<ICollectionConstraints<TItemProperty>> DefineEmptyCollection<TItemProperty>(Expression<Func<T, IEnumerable<TItemProperty>>> property)
		{
			// The argument true builds the attribute that requires the collection to be empty.
			var rule = new EmptyAttribute(true);
			this.Add(TypeUtils.DecodeMemberAccessExpression(property), rule);
			// The chain is bound to the same attribute instance that was added, so a later
			// WithMessage or WithTags changes that rule.
			return new Impl.ChainableConstraint<ICollectionConstraints<TItemProperty>>(Define(property), rule);
		}

		public IComparisonConstraints<T, TProperty> DefineComparison<TProperty>(Expression<Func<T, TProperty>> property)
		{
			return new ComparisonConstraints<T, TProperty>(this, property);
		}

		/// <summary>
		/// A relation compares two properties of one instance, so the property-level attribute is
		/// wrapped in a class-level attribute and added as a class constraint.
		/// </summary>
		public IChainableConstraint<IConstraints> DefineRelation<TProperty1, TProperty2>(Expression<Func<T, TProperty1>> property1, Relation relation, Expression<Func<T, TProperty2>> property2)
		{
			var rule = new RelationshipAttribute(relation);
			rule.SetProperty(property1, property2);
			this.GetPropertyConstraint(property1, rule);
			var classRule = new ClassRelationshipAttribute(rule);
			this.AddClassConstraint(classRule);
			// The chain is built on the class-level attribute, so messages and tags chained by the
			// caller apply to the rule that is actually evaluated.
			return new Impl.ChainableConstraint<IConstraints>(this.GetPropertyConstraint(property1, classRule), classRule);
		}

		/// <summary>
		/// The same two-level pattern as DefineRelation: a property rule holding the chain is
		/// wrapped in a class constraint, and that class constraint is returned for chaining.
		/// </summary>
		public IChainableConstraint<IConstraints> DefineConditional<TProperty>(Expression<Func<T, TProperty>> property, IConditionalChain chain)
		{
			var rule = new ConditionalAttribute(chain);
			this.GetPropertyConstraint(property, rule);
			var classRule = new ClassConditionalAttribute(rule);
			this.AddClassConstraint(classRule);
			return new Impl.ChainableConstraint<IConstraints>(this.GetPropertyConstraint(property, classRule), classRule);
		}

		/// <summary>
		/// Builds a constraint set for the decoded member and adds the attribute to it as a rule
		/// argument.
		/// </summary>
		private Impl.BaseConstraints GetPropertyConstraint<TProperty>(Expression<Func<T, TProperty>> property, Attribute rule)
		{
			var propInfo = TypeUtils.DecodeMemberAccessExpression(property);
			var constraint = new Impl.BaseConstraints(this, propInfo);
			constraint.AddRuleArg(rule);
			return constraint;
		}
	}
}
