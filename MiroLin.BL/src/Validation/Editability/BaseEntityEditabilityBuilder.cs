/*
 * Decides whether entity fields are read-only and builds the per-type rules behind that decision.
 * The static methods ask EditabilityHelper from the IoC container for a table of
 * PropEditabilityConfig keyed by "TypeName.Path", then answer for one field path or for the entity
 * as a whole. The generic builder lets a subclass describe rules through a fluent chain:
 * SetRule2BeReadOnly, then ApplyIf or ApplyAlways, then a field selector, then WithExplainMessage.
 * The last step stores one SingleConditionData in ConditionsStore and resets the builder's state
 * for the next rule.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.BL.Validation.Editability
{
	public abstract class BaseEntityEditabilityBuilder
	{
		/// <summary>
		/// These audit-style names are compared case-insensitively with rule property names:
		/// IsAnyFieldReadOnly skips only CreationDateTime, while IsAnyFieldEditable skips all four.
		/// </summary>
		private const string CREATION_DATETIME = "CreationDateTime";
		private const string MODIFICATION_DATETIME = "ModificationDateTime";
		private const string MODIFIED_BY = "ModifiedBy";
		private const string XEYE_STATE = "XEyeState";

		/// <summary>
		/// Проверяет является ли поле read only
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="fullFieldName">Полное имя поле проверки, например ClientNumberInfo.FullClientNumberWEffDate</param>
		/// <param name="message">Сообщение для проверки</param>
		/// <returns></returns>
		public static bool IsFieldReadOnly(IEntity entity, string fullFieldName, out string message, Type entityType = null)
		{
			// Same lookup as the overload below, with the attributes result thrown away.
			return IsFieldReadOnly(entity, fullFieldName, out message, out _, entityType);
		}

		/// <summary>
		/// Проверяет является ли поле полностью или частично read only
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="fullFieldName">Полное имя поле проверки, например ClientNumberInfo.FullClientNumberWEffDate</param>
		/// <param name="message">Сообщение для проверки</param>
		/// <param name="attributesIfReadonly">Аттрибуты для полей если они находятся в состоянии чтения</param>
		/// <returns></returns>
		public static bool IsFieldReadOnly(IEntity entity, string fullFieldName, out string message, out object attributesIfReadonly, Type entityType = null)
		{
			attributesIfReadonly = null;
			message = null;
			IReadOnlyDictionary<string, PropEditabilityConfig> editabilityTable = IocContainer.Get<EditabilityHelper>().GetPropertyEditabilityTable(entity, entityType);
			// An empty table means no rules exist, so the field is editable. This return comes
			// before the null check, so a null fullFieldName with an empty table yields false
			// rather than an exception.
			if (editabilityTable.Count == 0)
			{
				return false;
			}

			if (fullFieldName == null)
			{
				throw new ArgumentNullException(nameof(fullFieldName));
			}

			string[] propsPath = fullFieldName.Split('.');
			int fieldNamePathLength = propsPath.Length;
			string etName = entity.GetTypeUnproxied().Name;
			string etTypeName = entityType?.Name;


			PropEditabilityConfig propEditability = null;
			// Tries the longest prefix first and then shorter ones, so a rule on a parent member
			// covers its children. For "Info.Number.Value" the keys tried are
			// "Entity.Info.Number.Value", then "Entity.Info.Number", then "Entity.Info". At each
			// length the entity's unproxied type name is tried before the entityType name.
			while (fieldNamePathLength > 0)
			{
				string currrentCheckPath = string.Join(".", propsPath.Take(fieldNamePathLength));
				if (editabilityTable.TryGetValue($"{etName}.{currrentCheckPath}", out PropEditabilityConfig propEditabilityForEntity))
				{
					propEditability = propEditabilityForEntity;
					break;
				}
				else if (!string.IsNullOrEmpty(etTypeName) && editabilityTable.TryGetValue($"{etTypeName}.{currrentCheckPath}", out PropEditabilityConfig propEditabilityForEntityType))
				{
					propEditability = propEditabilityForEntityType;
					break;
				}

				fieldNamePathLength--;
			}

			// Once any rule exists, a path matching no prefix counts as read-only, with a generic
			// message naming its last segment ("Value" in the example above).
			if (propEditability == null)
			{
				message = SR.ErrFieldIsReadonly(propsPath.Last());
				return true;
			}

			// Attributes are returned only for read-only fields, while the message is passed on in
			// both cases.
			attributesIfReadonly = propEditability.IsReadOnly ? propEditability.AttributesIfReadonly : null;
			message = propEditability.Message;
			return propEditability.IsReadOnly;
		}

		/// <summary>
		/// Проверяет является ли сущность read only
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="entityType"></param>
		/// <returns></returns>
		public static bool IsAnyFieldReadOnly(IEntity entity, Type entityType = null)
		{
			var res = IocContainer.Get<EditabilityHelper>().GetPropertyEditabilityTable(entity, entityType);
			// True when at least one read-only rule targets a property other than
			// CreationDateTime.
			return res.Values.FirstOrDefault(t => t.IsReadOnly && t.Property.Member.Name.Equals(CREATION_DATETIME, StringComparison.InvariantCultureIgnoreCase) == false) != null;
		}
		/// <summary>
		/// Проверяет является ли сущность полность или частично редактируемой . 
		/// Например: для сущности типа IEntity метод вернет всегда true (что означает что по умолчанию сущность полностью редактируемая)
		/// </summary>
		/// <returns></returns>
		public static bool IsAnyFieldEditable(IEntity entity, Type entityType = null)
		{
			var res = IocContainer.Get<EditabilityHelper>().GetPropertyEditabilityTable(entity, entityType);
			if (res.Any() == false)
			{
				//возвращаем с true - так как для базового типа нет правил. Считаем по умолчанию что если правил для сущностей нет - то можно редактировать все
				return true;
			}
			// Searches for an editable rule on a non-audit property. If editable rules exist only
			// for the four audit names, the result is false.
			var fieldIsEditable = res.Values.FirstOrDefault(t =>
				t.IsReadOnly == false &&
				!t.Property.Member.Name.Equals(CREATION_DATETIME, StringComparison.InvariantCultureIgnoreCase) &&
				!t.Property.Member.Name.Equals(MODIFICATION_DATETIME, StringComparison.InvariantCultureIgnoreCase) &&
				!t.Property.Member.Name.Equals(MODIFIED_BY, StringComparison.InvariantCultureIgnoreCase) &&
				!t.Property.Member.Name.Equals(XEYE_STATE, StringComparison.InvariantCultureIgnoreCase)
				) != null;
			return fieldIsEditable;
		}
	}


	/// <summary>
	/// Each rule is written as one pass through the fluent interfaces, and WithExplainMessage
	/// closes it. ApplyIf or ApplyAlways must come before the message step, because the stored
	/// condition calls the captured delegate directly.
	/// </summary>
	public abstract class BaseEntityEditabilityBuilder<T> : BaseEntityEditabilityBuilder, IEditabilityConditions, IEntityEditabilityBuilderInitial<T>, IEntityEditabilityCustomApply<T>, IEntityEditabilityBuilderConditions<T>, IEntityEditabilityBuilderMessage<T> where T : class
	{
		protected abstract Type GetTypeForBuilder();

		protected IList<SingleConditionData> ConditionsStore { get; } = new List<SingleConditionData>();

		public IReadOnlyList<SingleConditionData> GetConditions()
		{
			return ConditionsStore.AsList();
		}

		protected abstract IEntityEditabilityBuilderInitial<T> Configure();


		/// <summary>
		/// These fields hold the rule under construction until AddCondition copies them out and
		/// Clear resets them.
		/// </summary>
		private ILogicalExpression<T> _globalExpression;
		private int _rulePriority;
		private IReadOnlyCollection<MemberExpression> _fields;
		private Func<T, bool> _ruleApplyCondition;

		public IEntityEditabilityCustomApply<T> SetRule2BeReadOnly(ILogicalExpression<T> expression, int rulePriority = 0)
		{
			_globalExpression = expression;
			_rulePriority = rulePriority;
			return this;
		}

		public IEntityEditabilityCustomApply<T> SetRule2BeReadOnly(Func<T, bool> predicate, int rulePriority = 0) => SetRule2BeReadOnly(Term(predicate), rulePriority);

		public IEntityEditabilityBuilderConditions<T> ApplyIf(Func<T, bool> applyIfCondition)
		{
			_ruleApplyCondition = applyIfCondition;
			return this;
		}

		public IEntityEditabilityBuilderConditions<T> ApplyAlways()
		{
			return ApplyIf(_ => true);
		}

		public IEntityEditabilityBuilderInitial<T> WithExplainMessage(string message)
		{
			string msg = message ?? throw new ArgumentNullException(nameof(message));
			AddCondition(msg);
			return this;
		}

		public IEntityEditabilityBuilderInitial<T> WithExplainMessageAndAttr(string message, object attributesIfReadonly)
		{
			string msg = message ?? throw new ArgumentNullException(nameof(message));
			AddCondition(msg, attributesIfReadonly);
			return this;
		}

		private void AddCondition(string _message, object attributes = null)
		{
			// The condition is copied to a local because Clear nulls the field right after, and
			// the lambda must keep the value. The wrapper also returns false for objects that are
			// not a T.
			Func<T, bool> ruleCond = _ruleApplyCondition;
			ConditionsStore.Add(new SingleConditionData(
				_globalExpression,
				o => o is T etSpecific && ruleCond(etSpecific),
				_rulePriority,
				_fields,
				_message,
				attributes));
			// Resets everything, priority included, so leftovers from one rule never leak into the
			// next.
			Clear();
		}

		public IEntityEditabilityBuilderMessage<T> ForFields(params Expression<Func<T, object>>[] fieldsToApply)
		{
			if(fieldsToApply == null) throw new ArgumentNullException(nameof(fieldsToApply));
			var fields = new List<MemberExpression>();
			foreach (Expression<Func<T, object>> exp in fieldsToApply)
			{
				fields.Add(exp.ToMemberExpression());
				// A member whose type is a Cmp also brings in all its nested public properties, to
				// any depth.
				if(typeof(Cmp).IsAssignableFrom(exp.Body.Type))
					fields.AddRange(GetAllPropsRecursively(exp.Body));
			}
			return ForFields(fields);
		}


		
		private IEntityEditabilityBuilderMessage<T> ForFields(IReadOnlyCollection<MemberExpression> fields)
		{
			_fields = fields;
			return this;
		}

		private IReadOnlyCollection<MemberExpression> GetAllProps()
		{
			// The parameter is typed by GetTypeForBuilder, which need not be T itself, so all
			// properties come from that type.
			var param = Expression.Parameter(GetTypeForBuilder());
			return GetAllPropsRecursively(param);
		}

		private IReadOnlyCollection<MemberExpression> GetAllPropsRecursively(Expression memberExpression)
		{
			if (memberExpression == null) throw new ArgumentNullException(nameof(memberExpression));
			var props = new List<MemberExpression>();
			// Takes only public instance properties. It recurses only into properties whose type
			// is a Cmp, so for Info of a Cmp type it yields Info, Info.X, Info.Y and so on.
			foreach (PropertyInfo expPropInfo in memberExpression.Type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				MemberExpression expProperty = Expression.Property(memberExpression, expPropInfo);
				props.Add(expProperty);
				if(typeof(Cmp).IsAssignableFrom(expPropInfo.PropertyType))
					props.AddRange(GetAllPropsRecursively(expProperty));
			}
			return props;
		}

		public IEntityEditabilityBuilderMessage<T> ForAllFieldsExcept(params Expression<Func<T, object>>[] fieldsToExcept)
		{
			if (fieldsToExcept == null) throw new ArgumentNullException(nameof(fieldsToExcept));
			var allExclusions = new List<MemberExpression>();
			foreach (Expression<Func<T, object>> exp in fieldsToExcept)
			{
				allExclusions.Add(exp.ToMemberExpression());
				if (typeof(Cmp).IsAssignableFrom(exp.Body.Type))
					allExclusions.AddRange(GetAllPropsRecursively(exp.Body));
			}

			// The comparison uses dotted paths because the excluded expressions and GetAllProps
			// are built over different parameters. Nested members of an excluded Cmp were added to
			// the exclusions too, so they drop out as well.
			var ignored =
				GetAllProps()
				.Where(p => allExclusions.All(f => GetMemberPath(f) != GetMemberPath(p)))
				.ToList();

			return ForFields(ignored);
		}

		private static string GetMemberPath(Expression expression)
		{
			var names = new List<string>();
			// Walks outward until it reaches a non-member node such as the parameter, so x =>
			// x.Info.Number gives "Info.Number".
			while (expression is MemberExpression member)
			{
				names.Insert(0, member.Member.Name);
				expression = member.Expression;
			}
			return string.Join(".", names);
		}

		public IEntityEditabilityBuilderMessage<T> ForAllFields()
		{
			return ForFields(GetAllProps());
		}

		public ILogicalExpression<T> And(ILogicalExpression<T> left, ILogicalExpression<T> right)
		{
			return new AndExpression<T>(left, right);
		}

		public ILogicalExpression<T> Or(ILogicalExpression<T> left, ILogicalExpression<T> right)
		{
			return new OrExpression<T>(left, right);
		}


		/// <summary>
		/// Wraps a plain predicate as a leaf, so it can be combined with And and Or or passed to
		/// SetRule2BeReadOnly.
		/// </summary>
		public ILogicalExpression<T> Term(Func<T, bool> predicate)
		{
			return new TerminalExpression<T>(predicate);
		}



		private void Clear()
		{
			_globalExpression = null;
			_rulePriority = 0;
			_fields = null;
			_ruleApplyCondition = null;
		}
	}
}
