using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using MiroLin.BL.Extensions;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.UniqueValidation;
using MiroLin.BL.Validation.CustomValidation.UserValidation;
using MiroLin.BL.Validation.Editability;
using MiroLin.BL.XEye;
using MiroLin.Tools;

namespace MiroLin.BL.Validation
{
	/// <summary> Расширение для настройки валидатора NH. </summary>
	public static class NValidationExtensions
	{
		/// <summary> Blank (null or white-space) values pass the unique index check: the not-empty rule reports them. </summary>
		public static IChainableConstraint<IIndexConstraints<T, TP>> IgnoreBlankConstraints<T, TP>(this IChainableConstraint<IIndexConstraints<T, TP>> chain) where T : class
		{
			((IndexConstraints<T, TP>)chain.And).IgnoreBlank();
			return chain;
		}

		#region Schema validation Methods

		/// <summary>
		/// Contract of the reference-finder: the first item says whether any dirty check is needed
		/// at all; the second lists the reference properties that may point at problem entities.
		/// </summary>
		public delegate (bool DirtyAnalysisRequired, ISet<System.Reflection.PropertyInfo> ProbablyDirtyProps) F(object obj);

		/// <summary>
		/// Treats an entity as new when the session reports it transient, when its Id still equals
		/// the default of its Id type, or when that Id type carries CompositeIdAttribute, so
		/// composite-key entities always count as new.
		/// </summary>
		private static bool IsNew(this IEntity entity)
		{
			bool isNew = IocContainer.Get<ISessionHelper>().IsEntityTransient(entity);

			// Reads the Id type from the closed IEntity<> interface; an entity that does not
			// implement IEntity<> would fail here.
			Type idType = entity.GetType().GetImplementedGenericInterface(typeof(IEntity<>)).GetGenericArguments()[0];
			object idDefaultVal = idType.GetDefault();
			bool isComposite = TypeReflection.GetCustomAttribute(idType, typeof(CompositeIdAttribute)) != null;

			//либо ID присвоен пустой ID, но у сущности отсутствуют изменения. Такое бывает при использовании NH в мапинге FK сущностей через mapping.set, который создает новые сущности в БД. В этом случае entity будет из БД, в результате EntityDirtyStateHelper.GetDirtyPropNames возвращает пустой список.
			//либо у сущности все свойства равны default - является потомком new() {Parent = null, Id = 0} в состоянии NewTransient
			return (isNew || Equals(entity.Id, idDefaultVal)) | isComposite;
		}

		/// <summary> Произвести валидацию "висячих" ссылок. </summary>
		/// <param name="findReference">
		/// Делегат, в котором производится поиск полей ссылочного типа, указывающих на сущности, переведенные в режим правки.\n
		/// В результате статического анализа, для сущности проверяются только изменившиеся ссылки, если они присутствуют среди полей-ссылок, переведенных в режим правки, то увеличивается счетчик найденных ссылок.
		/// </param>
		/// <param name="validationContext"> Текущий контекст валидации. </param>
		/// <param name="message"> Строка с сообщением ошибки. </param>
		/// <returns> Результат валидации. </returns>
		public static bool CheckReferences(object obj, F findReference, IConstraintValidatorContext validationContext, string message)
		{
			// The property name is both the format argument and the property path, so the message
			// must use {0} to show it.
			void AddMsgReferenceOnDirtyProp(System.Reflection.PropertyInfo prop, IConstraintValidatorContext ctx, string msg)
			{
				var propFullName = prop.Name;
				ctx.AddInvalid(string.Format(Cult.Inv(), msg, propFullName), propFullName);
			}

			if (findReference is null)
			{
				throw new ArgumentNullException(nameof(findReference));
			}

			if (validationContext is null)
			{
				throw new ArgumentNullException(nameof(validationContext));
			}

			// Non-entities have no references to check, so they pass.
			if (!(obj is IEntity entity))
			{
				return true;
			}

			(bool dirtyAnalysisRequired, ISet<System.Reflection.PropertyInfo> probablyDirtyProps) = findReference(entity);
			// When the finder reports no problem links, the dirty-state lookup is skipped, which
			// saves a session round trip.
			if (!dirtyAnalysisRequired)
			{
				return true;
				//в объекте нет проблемных ссылок, поэтому последующий анализ бесполезен
			}

			bool result = true;
			// A new entity has no old state to compare against, so every candidate property is
			// treated as changed; an existing one reports only properties whose values actually
			// changed.
			if (entity.IsNew())
			{
				// During a file import a context may be active; ctx stays null otherwise, and the
				// null-conditional check below then flags every property not skipped.
				FileImportContextHelper.IsImportContextActiveData(out EntityValidationXEYeContext ctx);

				//для новой сущности все свойства - потенциально грязные
				foreach (System.Reflection.PropertyInfo prop in probablyDirtyProps)
				{
					// Properties marked SkipXEYeValidationAttribute are never reported for new
					// entities.
					bool skipCheck = prop.CustomAttributes.Any(a => a.AttributeType == typeof(SkipXEYeValidationAttribute));

					// "!= true" treats a null context the same as a context that lacks the
					// property.
					if (!skipCheck && ctx?.HasProp(entity, prop) != true)
					{
						result = false;
						AddMsgReferenceOnDirtyProp(prop, validationContext, message);
					}
				}
			}
			else
			{
				// Only changed properties count, so an existing record that keeps an old link to a
				// locked entity still saves.
				foreach (string dirtyProp in EntityDirtyStateHelper.GetDirtyPropNames(IocContainer.Get<ISessionHelper>(), entity, true, DirtyAnalysisMode.CmpSimple))
				{
					// Matched by name only; when names collide across declaring types, the first
					// property found is used.
					System.Reflection.PropertyInfo propBehindDirtyProp = probablyDirtyProps.FirstOrDefault(x => x.Name == dirtyProp);
					if (propBehindDirtyProp != null)
					{
						result = false;
						AddMsgReferenceOnDirtyProp(propBehindDirtyProp, validationContext, message);
					}
				}
			}

			return result;
		}

		///<summary> Определить правила для сущностей, поддерживающих переведение в режим правки. </summary>
		/// <typeparam name="T"> Тип проверяемой сущности. </typeparam>
		/// <param name="instance">Класс с настройками NH-валидатора по умолчанию.</param>
		/// <param name="isForPersistenceOnly">Проводить валидацию: <c>false</c> - всегда, <c>true</c> - для потоков, не имеющих прямого отношения к бизнес-логике (импорт/экспорт, задания, события).\n        
		/// Потоки бизнес-логики (интерфейс пользователя, бизнес-акты, асинонные вызовы), вызывающие обращение к слою бизнеса, имеют накладки <see cref="ValidationScopeBoxed.InsertArr"/>/<see cref="ValidationScopeBoxed.UpdateArr"/> /<see cref="ValidationScopeBoxed.DeleteArr"/>, участие которых в валидации регулируется свойствами <see cref="ValidatorKeyEnum.Insert"/>/<see cref="ValidatorKeyEnum.Update"/>/<see cref="ValidatorKeyEnum.Delete"/> валидатора (но не свойством <see cref="ValidatorKeyEnum.ForPersistence"/>).\n
		/// </param>
		/// <returns> Отконфигурированная проверка для сущностей, поддерживающих переведение в режим правки. <seealso cref="BaseValidatorDescriptor{TD}.Inst"/> </returns>
		public static IInstanceConstraints<T> DefineForUnderXEye<T>(this IInstanceConstraints<T> instance, bool isForPersistenceOnly = true)
			where T : class
		{
			if (instance == null)
			{
				throw new ArgumentNullException(nameof(instance));
			}

			bool IsValidFunc(T ent, IConstraintValidatorContext validationContext)
			{
				var validDisabler = IocContainer.Get<IValidatorDisabler>();
				// The check is skipped when the validator is disabled for either the declared type
				// T or the runtime type of the entity.
				if (!validDisabler.IsValidatorDisabledFor<XEyeValidatorDescriptor>(typeof(T)) && !validDisabler.IsValidatorDisabledFor<XEyeValidatorDescriptor>(ent?.GetType()))
				{
					return CheckReferences(ent, ObjectExtentions.HasLinkOnEntityLockedByXEye<object>, validationContext, SR.ReferenceOnEntityUnderXEye);
				}

				return true;
			}

			bool IsValidForDelFunc(T ent, IConstraintValidatorContext validationContext)
			{
				// Deleting is blocked only while XEyeState is Active; other states, and entities
				// without IEntityWithXEye, pass.
				if (!(ent is IEntityWithXEye entity) || entity.XEyeState != XEyeState.Active)
				{
					return true;
				}

				validationContext.AddInvalid(SR.XEyeErr_CannotDeleteUnderActiveXEye);
				return false;
			}

			// With true, both rules are wrapped in business-logic-only tags; with false, they run
			// in every context, and the delete rule still applies only under the delete tags.
			if (isForPersistenceOnly)
			{
				//Проверка "висячей ссылки при сохранении сущности"
				instance.ByForBusinessLogicOnly(IsValidFunc);
				// The delete tags are wrapped individually, so the rule fires only for deletes
				// inside business-logic flows.
				instance.ByForBusinessLogicOnly(IsValidForDelFunc, ValidationScopeBoxed.DeleteArr);
			}
			else
			{
				//Проверка "висячей ссылки при сохранении сущности"
				instance.By(IsValidFunc);
				instance.By(IsValidForDelFunc).WithTags(ValidationScopeBoxed.DeleteArr);
			}

			return instance;
		}

		///<summary>
		///	Определить правила для сущностей типа <see cref="IDeactivatable"/>.   
		///	Правила валидации однторон (односторонняя ссылка) и двухсторонней ссылочной целостности (двухсторонняя ссылка).    
		///	Соответствует <see cref="BaseValidatorDescriptorBase.ActivableValidatorDescriptor"/>.
		///</summary>
		/// <typeparam name="T"> Тип проверяемой сущности. </typeparam>
		/// <param name="instance">Класс с настройками NH-валидатора по умолчанию.</param>
		/// <param name="isForPersistenceOnly">Проводить валидацию: <c>false</c> - всегда, <c>true</c> - для потоков, не имеющих прямого отношения к бизнес-логике (импорт/экспорт, задания, события).\n        
		/// Потоки бизнес-логики (интерфейс пользователя, бизнес-акты, асинонные вызовы), вызывающие обращение к слою бизнеса, имеют накладки <see cref="ValidationScopeBoxed.InsertArr"/>/<see cref="ValidationScopeBoxed.UpdateArr"/> /<see cref="ValidationScopeBoxed.DeleteArr"/>, участие которых в валидации регулируется свойствами <see cref="ValidatorKeyEnum.Insert"/>/<see cref="ValidatorKeyEnum.Update"/>/<see cref="ValidatorKeyEnum.Delete"/> валидатора (но не свойством <see cref="ValidatorKeyEnum.ForPersistence"/>).\n
		/// </param>
		/// <returns> Отконфигурированная проверка для сущностей типа <see cref="IDeactivatable"/>. <seealso cref="BaseValidatorDescriptor{TD}.Inst"/> </returns>
		public static IInstanceConstraints<T> DefineForActivable<T>(this IInstanceConstraints<T> instance, bool isForPersistenceOnly = true)
			where T : class
		{
			bool IsValidFunc(T ent, IConstraintValidatorContext validationContext)
			{
				var validDisabler = IocContainer.Get<IValidatorDisabler>();
				// Same double disable check as the edit-lock rule: by declared type and by runtime
				// type.
				if (!validDisabler.IsValidatorDisabledFor<ActivableValidatorDescriptor>(typeof(T)) && !validDisabler.IsValidatorDisabledFor<ActivableValidatorDescriptor>(ent?.GetType()))
				{
					return CheckReferences(ent, ObjectExtentions.HasLinkOnDeactivatedEntity<object>, validationContext, SR.ReferenceOnDeactivatedEntity);
				}

				return true;
			}

			// The local function is declared first; the null guard still runs before any rule is
			// registered.
			if (instance == null)
			{
				throw new ArgumentNullException(nameof(instance));
			}

			if (isForPersistenceOnly)
			{
				//Проверка "висячей ссылки при сохранении сущности"
				instance.ByForBusinessLogicOnly(IsValidFunc);
			}
			else
			{
				//Проверка "висячей ссылки при сохранении сущности"
				instance.By(IsValidFunc);
			}

			return instance;
		}

		/// <summary>
		/// Определить пользовательские правила для сущностей, поддерживающих скрипты проверки (включая наследников/расширения). 
		/// Соответствует <see cref="BaseValidatorDescriptorBase.UserValidatorDescriptor"/>.
		/// </summary>
		/// <typeparam name="T"> Тип проверяемой сущности. </typeparam>
		/// <param name="instance">Класс с настройками NH-валидатора по умолчанию.</param>
		/// <returns> Отконфигурированная проверка для сущностей, поддерживающих скрипты проверки (включая наследников/расширения). <seealso cref="BaseValidatorDescriptor{TD}.Inst"/> </returns>
		public static IInstanceConstraints<T> DefineForUserValidator<T>(this IInstanceConstraints<T> instance)
			where T : class
		{
			if (instance == null)
			{
				throw new ArgumentNullException(nameof(instance));
			}

			// Save validators block saving and delete validators deleting, only in business-logic
			// flows; warnings are registered for every flow under the warning tags.
			instance.ByForBusinessLogicOnly((T ent, IConstraintValidatorContext ctx) => IfDoesNotValid(ent, ctx, UserValidationType.Save)); //ошибки (mode = Save)
			instance.ByForBusinessLogicOnly((T ent, IConstraintValidatorContext ctx) => IfDoesNotValid(ent, ctx, UserValidationType.Delete), ValidationScopeBoxed.DeleteArr);

			instance.By((T ent, IConstraintValidatorContext ctx) => IfDoesNotValid(ent, ctx, UserValidationType.Warning)) //предупреждения (mode = Warning)
				.WithTags(ValidationContexts.WARNINGS_ARR);

			return instance;
		}
		
		/// <summary> Определить правила для сущностей имеющих признак "Полная доступность". </summary>
		/// <typeparam name="T"> Тип проверяемой сущности. </typeparam>
		/// <param name="instance">Класс с настройками NH-валидатора по умолчанию.</param>
		/// <param name="isForPersistenceOnly">Проводить валидацию: <c>false</c> - всегда, <c>true</c> - для потоков, не имеющих прямого отношения к бизнес-логике (импорт/экспорт, задания, события).\n        
		/// Потоки бизнес-логики (интерфейс пользователя, бизнес-акты, асинонные вызовы), вызывающие обращение к слою бизнеса, имеют накладки <see cref="ValidationScopeBoxed.InsertArr"/>/<see cref="ValidationScopeBoxed.UpdateArr"/> /<see cref="ValidationScopeBoxed.DeleteArr"/>, участие которых в валидации регулируется свойствами <see cref="ValidatorKeyEnum.Insert"/>/<see cref="ValidatorKeyEnum.Update"/>/<see cref="ValidatorKeyEnum.Delete"/> валидатора (но не свойством <see cref="ValidatorKeyEnum.ForPersistence"/>).\n
		/// </param>
		/// <returns> Отконфигурированная проверка для сущностей c "Полная доступность".</returns>
		public static IInstanceConstraints<T> DefineEditability<T>(
			this IInstanceConstraints<T> instance, bool isForPersistenceOnly = false) where T : class
		{
			bool IsValidFunc(T ent, IConstraintValidatorContext validationContext)
			{
				if (!(ent is IEntity entity))
				{
					return true;
				}

				//валидация не пройдена, если среди измененных свойств сущности присутствуют свойства, помеченные как "Полная доступность".

				if (entity.IsNew())
				{
					//вновь созданные объекты не проверяются
					return true;
				}

				var sessionHelper = IocContainer.Get<ISessionHelper>();
				IReadOnlyCollection<string> dirtyProps = EntityDirtyStateHelper.GetDirtyPropNames(sessionHelper, entity, true, DirtyAnalysisMode.CmpSimple);

				// The editability cache is reset on every check so that read-only decisions below
				// are not based on stale data.
				IocContainer.Get<EditabilityHelper>().ResetCache();

				// Nothing changed means no read-only field could have been changed.
				if (dirtyProps.Count == 0)
				{
					return true;
				}

				// A class marked with the attribute is checked only inside an active
				// "ForBusinessLogicOnly" context; outside it, such entities pass.
				if (!IocContainer.Get<IOprnContext>().IsContextActive("ForBusinessLogicOnly") && TypeReflection.GetCustomAttribute<EditabilityValidationForPersistenceOnlyAttribute>(ent.GetType())?.IsValidateEditabilityForPersistenceOnly == true)
				{
					return true;
				}

				bool isValid = true;
				// Read-only status is judged from the state before the edit, so an edit that makes
				// a field read-only does not block itself.
				IEntity entOldState = EntityDirtyStateHelper.GetOldState(sessionHelper, ent, DirtyAnalysisMode.CmpSimple) as IEntity; //прежнее состояние изменяемой сущности
				foreach (string dirtyProp in dirtyProps)
				{
					if (BaseEntityEditabilityBuilder.IsFieldReadOnly(entOldState, dirtyProp, out string errMsg, out _))
					{
						validationContext.AddInvalid(errMsg, dirtyProp);
						isValid = false;
					}
				}

				return isValid;
			}

			if (instance == null)
			{
				throw new ArgumentNullException(nameof(instance));
			}

			if (isForPersistenceOnly)
			{
				instance.ByForBusinessLogicOnly(IsValidFunc);
			}
			else
			{
				instance.By(IsValidFunc);
			}

			return instance;
		}
		
		/// <summary> Определить правила для сущностей имеющих признак "Полная доступность".	</summary>
		/// <typeparam name="T"> Тип проверяемой сущности. </typeparam>
		/// <param name="instance">Класс с настройками NH-валидатора по умолчанию.</param>
		/// <returns> Отконфигурированная проверка для сущностей c "Полная доступность". </returns>
		public static IInstanceConstraints<T> DefineEditabilityForExtenders<T>(
			this IInstanceConstraints<T> instance)
				where T : class, IEntityExtender
		{
			bool Validate(T entity, IConstraintValidatorContext validationContext)
			{
				// Extenders with no editability builder registered are not restricted.
				if (!IocContainer.HasImplementationFor(typeof(IEntityEditabilityBuilder<T>)))
				{
					return true;
				}

				ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
				// Transient extenders pass, since they have no stored state to protect.
				if (sessionHelper.IsEntityTransient(entity))
				{
					return true;
				}

				IEntity entOldState = EntityDirtyStateHelper.GetOldState(sessionHelper, entity, DirtyAnalysisMode.CmpSimple) as IEntity; //прежнее состояние изменяемой сущности
				
				// Any read-only field in the old state blocks the whole operation, not just the
				// changed fields.
				if (!BaseEntityEditabilityBuilder.IsAnyFieldReadOnly(entOldState))
				{
					return true;
				}

				validationContext.AddInvalid(
					string.Format(Cult.Inv(), SR.ErrCannotDeleteOrCreate, LocalizationHelper.GetEntityCaption(typeof(T))));
				return false;
			}

			if (instance == null)
			{
				throw new ArgumentNullException(nameof(instance));
			}

			// Registered twice so the same rule runs for both insert and delete but not for
			// update.
			instance.By(Validate).WithTags(ValidationScopeBoxed.InsertArr);
			instance.By(Validate).WithTags(ValidationScopeBoxed.DeleteArr);

			return instance;
		}
		
		/// <summary>
		/// Добавить свой делегат валидации для потоков бизнес логики (накладка <see cref="ValidationContexts.FOR_BL_ONLY_ARR"/>).\n
		/// Валидаторов может быть несколько, с различными tags.\n
		/// </summary>
		/// <typeparam name="T">Тип проверяемой сущности.</typeparam>
		/// <param name="validatedInstance">Класс с настройками NH-валидатора по умолчанию.</param>
		/// <param name="isValidDelegate">Делегат валидации.</param>
		/// <param name="tags">Tags, каждый из которых оборачивается в <see cref="BusinessLogicOnlyValidationContext{T}"/>.</param>
		/// <returns>Отконфигурированная проверка для сущностей.</returns>
		public static IChainableConstraint<IInstanceConstraints<T>> ByForBusinessLogicOnly<T>(this IInstanceConstraints<T> validatedInstance, Func<T, IConstraintValidatorContext, bool> isValidDelegate, params object[] tags)
			where T : class
		{
			if (validatedInstance == null)
			{
				throw new ArgumentNullException(nameof(validatedInstance));
			}

			// With no tags, the shared business-logic-only tag set is used; otherwise each tag is
			// boxed in BusinessLogicOnlyValidationContext<> of its own runtime type. A null
			// element in tags would throw here.
			if (tags == null || tags.Length == 0)
			{
				return validatedInstance.By(isValidDelegate).WithTags(ValidationContexts.FOR_BL_ONLY_ARR);
			}
			else
			{
				object[] allHostingTags = new object[tags.Length];
				Type hostingGenericType = typeof(BusinessLogicOnlyValidationContext<>);
				int i = 0;
				foreach (object t in tags)
				{
					allHostingTags[i++] = Activator.CreateInstance(hostingGenericType.MakeGenericType(t.GetType()), t);
				}

				return validatedInstance.By(isValidDelegate).WithTags(allHostingTags);
			}
		}

		internal static bool IfDoesNotValid<T>(T ent, IConstraintValidatorContext validationContext, UserValidationType mode) where T : class
		{
			bool isValid = true;
			var valExec = IocContainer.Get<IUserValidatorExcecutor>();
			foreach (UserValidationResult vr in valExec.Validate(ent, mode))
			{
				var vrStt = vr.Status;

				// A refusal (Exception) and a warning both make the entity invalid under the rule's
				// tags; NoException is ignored.
				if (vrStt != UserValidationStatus.NoException)
				{
					isValid = false;
					validationContext.AddInvalid(vr.Message);
				}
			}

			return isValid;
		}
		#endregion
	}
}
