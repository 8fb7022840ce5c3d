using System;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	/// <summary>
	/// Statuses are single bits so sets of them can be combined into one mask.
	/// </summary>
	[Flags]
	public enum PaymentTransactionStatus
	{
		/// <summary>Действует </summary>
		Valid = 0x0001,
		/// <summary>Проверен </summary>
		Verified = 0x0002,
		/// <summary>Авторизован </summary>
		Authorized = 0x0004,
		/// <summary>Сформирован </summary>
		Formed = 0x0008,
		/// <summary>Отправлен </summary>
		Sent = 0x0010,
		/// <summary>Обработан </summary>
		Processed = 0x0020,
		/// <summary>Не завершена обработка </summary>
		NotProcessed = 0x0100,
        /// <summary>На доработку </summary>
        AuthorizReturned = 0x0200,
		/// <summary>Отменен  </summary>
		Annulled = 0x0400,
		/// <summary>Удален </summary>
		Deleted = 0x0800,
        /// <summary>Получен </summary>
        Received = 0x00001000,
        /// <summary>Доработать </summary>
        VerificReturned = 0x00002000,
        /// <summary>На проверку </summary>
        MarkedForVerification = 0x4000
    }

	public static class PaymentTransactionStatusExt
	{
		/// <summary>Проверяет, входит ли статус в объединение переданных статусов </summary>
		public static bool IsIn(this PaymentTransactionStatus status, params int[] statuses)
		{
			if (statuses == null)
				throw new ArgumentNullException(nameof(statuses));

			var mask = 0;
			foreach (var item in statuses)
				mask |= item;

			// True only when every bit of status lies within the union of the given values.
			// Example: Verified|Authorized (6) against 2 and 4 gives mask 6, so true; against 2
			// alone it is false. A status of 0 is always true, and an empty list gives mask 0.
			return ((int)status & mask) == (int)status;
		}
	}
}
