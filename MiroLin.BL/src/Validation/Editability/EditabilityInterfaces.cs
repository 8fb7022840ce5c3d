/*
 * Declares the fluent builder for read-only rules on entities and the interfaces that expose the
 * collected conditions. A rule starts with SetRule2BeReadOnly, then ApplyIf or ApplyAlways, then a
 * choice of fields, then an explanation message. Both message methods return the initial step, so
 * each further rule follows the same order. Builders and entity editability hand the result out as
 * SingleConditionData.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MiroLin.BL.Validation.Editability
{
	public interface ILogicalExpression
	{
		bool Execute(IEntity entity);
	}

	public interface ILogicalExpression<T> : ILogicalExpression where T : class
	{
		bool Execute(T entity);
	}

	public interface IEditabilityConditions
	{
		IReadOnlyList<SingleConditionData> GetConditions();
	}

	public interface IEntityEditability
	{
		IReadOnlyCollection<SingleConditionData> ConditionGroups { get; }
	}

	public interface IEntityEditabilityBuilder : IEditabilityConditions { }

	public interface IEntityEditabilityBuilder<T> : IEntityEditabilityBuilder where T : class { }

	public interface IInterfaceEditabilityBuilder : IEditabilityConditions
	{
		/// <summary>
		/// Takes the type the interface builder is to produce its conditions for.
		/// </summary>
		void Init(Type initForType);
	}

	public interface IInterfaceEditabilityBuilder<T> : IInterfaceEditabilityBuilder where T : class { }

	public interface IEntityEditabilityBuilderInitial<T> where T : class
	{
		/// <summary>
		/// The read-only condition is given either as an ILogicalExpression or as a plain
		/// predicate; rulePriority is 0 when not given.
		/// </summary>
		IEntityEditabilityCustomApply<T> SetRule2BeReadOnly(ILogicalExpression<T> expression, int rulePriority = 0);
		IEntityEditabilityCustomApply<T> SetRule2BeReadOnly(Func<T, bool> predicate, int rulePriority = 0);
	}

	public interface IEntityEditabilityCustomApply<T> where T : class
	{
		IEntityEditabilityBuilderConditions<T> ApplyIf(Func<T, bool> applyIfCondition);
		IEntityEditabilityBuilderConditions<T> ApplyAlways();
	}

	public interface IEntityEditabilityBuilderConditions<T> where T : class
	{
		/// <summary>
		/// Fields are given as expressions of type Func&lt;T, object&gt;, so a value-type member is
		/// boxed and its body is wrapped in a conversion node.
		/// </summary>
		IEntityEditabilityBuilderMessage<T> ForFields(params Expression<Func<T, object>>[] fieldsToApply);
		IEntityEditabilityBuilderMessage<T> ForAllFieldsExcept(params Expression<Func<T, object>>[] fieldsToExcept);
		IEntityEditabilityBuilderMessage<T> ForAllFields();
	}

	public interface IEntityEditabilityBuilderMessage<T> where T : class
	{
		IEntityEditabilityBuilderInitial<T> WithExplainMessage(string message);
		/// <summary>
		/// attributesIfReadonly is an untyped object; the builder's signature does not fix its
		/// shape.
		/// </summary>
		IEntityEditabilityBuilderInitial<T> WithExplainMessageAndAttr(string message, object attributesIfReadonly);
	}
}
