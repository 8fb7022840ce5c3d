namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>A rate container of the type T (T names the class whose applied rate is kept).</summary>
	public interface ICurrencyRateContainer<T> : ICurrencyRateContainer
	{
	}
}
