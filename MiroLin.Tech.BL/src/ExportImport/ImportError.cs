namespace MiroLin.Tech.BL.ExportImport;

/// <summary>A problem found while importing a value of PropertyName.</summary>
public class ImportError : IImportError
{
	public ImportErrorLevel Level { get; set; }
	public string Description { get; set; }
	public string PropertyName { get; set; }
	public string GetRawDescription() => Description;
	public string GetRawPropertyName() => PropertyName;
}

/// <summary>An import problem stored with the entity (Owner) it was found on.</summary>
public abstract class ImportError<TOwner> : MiroLin.BL.CmpPsevdoOwned<long, TOwner>, IImportError where TOwner : class
{
	public virtual ImportErrorLevel Level { get; set; }
	public virtual string Description { get; set; }
	public virtual string PropertyName { get; set; }
	public virtual string GetRawDescription() => Description;
	public virtual string GetRawPropertyName() => PropertyName;
	/// <summary>A copy of the error with its stored (serialized) texts localized, as a card shows them.</summary>
	public static T Localized<T>(T er) where T : ImportError<TOwner>, new() => new T { Id = er.Id, Level = er.Level,
		Description = MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString.TryLocalize(er.Description),
		PropertyName = MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString.TryLocalize(er.PropertyName) };
}
