namespace MiroLin.BL.Validation
{
	/// <summary> A validator found by ValidationProvider: identified by its descriptor, run by its middleware. </summary>
	public abstract class BaseValidator
	{
		public abstract IValidatorDescriptor Descriptor { get; }
		public abstract IValidatorMiddlewareDescriptor Middleware { get; }
	}

	/// <summary> Marks a validator of entity type TEntity. </summary>
	public interface IValidator<TEntity> where TEntity : class, IEntity { }

	/// <summary> Base of the request contexts that custom validators run before. </summary>
	public abstract class RequestContext { }

	/// <summary> Which operations a validator middleware runs on. </summary>
	public interface IValidatorMiddlewareDescriptor
	{
		bool OnInsertCalled { get; }
		bool OnUpdateCalled { get; }
		bool OnDeleteCalled { get; }
	}
}
