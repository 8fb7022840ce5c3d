/*
 * Validation rules shared by entities whose Id is a string natural key. Subclasses get three rules
 * on Id: it must be non-null and non-empty, it must be unique through a BL-only index, and it must
 * contain none of the listed punctuation characters.
 */
using System.Text.RegularExpressions;
using MiroLin.BL.Validation.CustomValidation.UniqueValidation;
using System.Linq.Expressions;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;

namespace MiroLin.BL.Validation
{
	public class EntityWithNaturalIdValidator<TEntity> : ValidationDefEx<TEntity> where TEntity : EntityVersioned<string>
	{
		protected EntityWithNaturalIdValidator()
		{
			this.Define(x => x.Id).NotNullableAndNotEmpty();
			this.DefineUniqueIndex(x => x.Id);
			// Fails for a null Id and for any Id containing one listed character: "AB-1" passes,
			// "AB/1" fails because of the slash.
			this.ValidateInstance.By((TEntity ent, IConstraintValidatorContext _) => ent.Id != null && !Regex.IsMatch(ent.Id, @"[!#$%&'()*+,\/:;=?\\@\[\]]+")).WithMessage(SR.ForbiddenCharsInCodeField);
		}
	}
}
