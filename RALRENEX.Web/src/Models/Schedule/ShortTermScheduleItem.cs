namespace RALRENEX.Web.Models.Schedule
{
	using RALRENEX.BL.Schedule;
	using RALRENEX.BL.Schedule.ShortTerm;

	/// <summary>
	/// Элемент платежа для краткосрочных сделок (Фондирование, корпоративные обязательства).
	/// </summary>
	public class ShortTermScheduleItem : BasePaymentScheduleItem, IShortTermScheduleData, ITransactionScheduleData
	{
	}
}
