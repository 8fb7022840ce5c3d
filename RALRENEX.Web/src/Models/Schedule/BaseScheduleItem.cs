namespace RALRENEX.Web.Models.Schedule
{
	/// <summary>
	/// A row of a schedule grid: its key as text (the mappers write the entity's id with ToStringInvariant and read it back with
	/// ToId), the decimals of its currency, and whether the user may change it.
	/// </summary>
	public abstract class BaseScheduleItem
	{
		public string Id { get; set; }
		public byte CcyDecimals { get; set; }
		public virtual bool IsEditable => true;
	}
}
