using System.Globalization;

namespace MiroLin.BL.Localization
{
	/// <summary>
	/// Атрибут для публичных классов с сообщениями
	/// </summary>
	public class LocalizedMessageAttribute : BaseLocalizedMessageAttribute
	{
		#region constructors

		public LocalizedMessageAttribute(string key, System.Type type) : base(key, type) {}

		#endregion

		/// <summary>
		/// The culture argument is an LCID number, turned into a CultureInfo on each call.
		/// </summary>
		public string GetLocalizedMessage(int culture)
		{
			return LocalizationHelper.GetResourceValue(ResourceType, ResourceKey, CultureInfo.GetCultureInfo(culture));
		}
	} // Class: LocalizedMessageAttribute

}
