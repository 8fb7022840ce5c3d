using System;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	/// <summary>
	/// Условия доступности доступных действий в карточке письма
	/// </summary>
	[Flags]
	public enum LetterCardActionAvailability
	{
		/// <summary>
		/// Flags are combined with bitwise OR. The bit value 1 is not assigned to any member.
		/// </summary>
		None = 0,
		/// <summary>
		/// Карточка доступна только для чтения.
		/// </summary>
		InReadOnlyMode = 2,
		/// <summary>
		/// Карточка доступна для редактирования.
		/// </summary>
		InEditMode = 4,
		/// <summary>
		/// Проект письма
		/// </summary>
		Draft = 8,
		/// <summary>
		/// Отправлено получателю
		/// </summary>
		Sent = 16,
		/// <summary>
		/// Старая версия
		/// </summary>
		Archived = 32,
		/// <summary>
		/// Отменено без отправки получателю
		/// </summary>
		LapsedNotSent = 64,
		/// <summary>
		/// Отменено после отправки получателю
		/// </summary>
		LapsedSent = 128,
		/// <summary>
		/// Всегда
		/// </summary>
		Always = 15
	}
}
