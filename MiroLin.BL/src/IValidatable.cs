using System.Collections.Generic;
using NHibernate.Validator.Engine;

namespace MiroLin.BL
{
	/// <summary>
	/// An entity that can validate itself and report the results.
	/// </summary>
	public interface IValidatable
	{

		/// <summary> Проверяет, прошел ли объект валидацию, если это не так, выставляет значение IsValid в false.
		/// </summary>
		/// <returns>Возвращает true если объект прошел валидацию, false - если не прошел.</returns>
		bool IsValid();

		/// <summary>
		/// Detailed results to read after IsValid.
		/// </summary>
		IReadOnlyCollection<IValidationResult> ValidationResults();
	}

	/// <summary>
	/// calculated tells the localizer whether the message is the calculated variant.
	/// </summary>
	public interface IValidationMessageLocalizer {
		string GetLocalizedValidationMessage(string resource, System.Type entityType, string propertyName, bool calculated);
	}

	/// <summary>
	/// MessageCalculated is the counterpart of Message; MatchTags holds the validation tags that
	/// matched.
	/// </summary>
	public interface IValidationResult{
		string PropertyName { get;}
		string PropertyPath { get;}
		string Message { get;}
		string MessageCalculated { get;}
		object CheckedValue { get;}
		ICollection<object> MatchTags { get;}
	}

	public interface IValidator {
		/// <summary>
		/// activeTags restricts validation to the given tags.
		/// </summary>
		bool IsValid(object entity, params object[] activeTags);

		IReadOnlyCollection<IValidationResult> ValidationResultsFor(object entity, params object[] activeTags);
		/// <summary>
		/// Validates only the object itself, not its child objects.
		/// </summary>
		IReadOnlyCollection<IValidationResult> ValidateWithoutChildren(System.Type entityType, object entity, params object[] tags);
		IClassValidator GetClassValidator(System.Type entityType);
	}
}
