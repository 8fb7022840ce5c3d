using System;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	/// <summary>
	/// Условия доступности доступных действий в карточке делегации.
	/// </summary>
	[Flags]
	public enum AccAuthCardActionAvailability
	{
		/// <summary>
		/// Values are bit flags, so one availability condition can require several states at once.
		/// </summary>
		None = 0,
		/// <summary>
		/// Карточка открыта для чтения.
		/// </summary>
		InReadOnlyMode = 2,
		/// <summary>
		/// Карточка открыта для редактирования.
		/// </summary>
		InEditMode = 4,
		/// <summary>
		/// Создается новая делегаия.
		/// </summary>
		IsNew = 8,
		/// <summary>
		/// Делегация аннулирована.
		/// </summary>
		IsCanceled = 16,
		/// <summary>
		/// Услоовие присутствия бизнес-действия в доступных действиях: у делегации имеются неотправленные файлы писем.
		/// </summary>
		HasNoneDraftLetters = 32,
		/// <summary>
		/// Услоовие присутствия бизнес-действия в доступных действиях: делегация НЕ является аннулированной и не имеет ни одного прикрепленного файла письма.
		/// </summary>
		NonCanceledWoLetters = 64,
		/// <summary>
		/// Together with IsValidated, these two flags have no description. They use bits 128 and
		/// 256.
		/// </summary>
		IsPreValidated = 128,
		IsValidated = 256,
		/// <summary>
		/// Всегда
		/// </summary>
		Always = 15

	}
}
