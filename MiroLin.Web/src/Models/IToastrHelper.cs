/*
 * Collects toasts, each with a title, messages and a ToastrType, exposes them as Toasts and
 * returns them as a JSON string.
 */
using System.Collections.Generic;

namespace MiroLin.Web.Models
{
	public interface IToastrHelper
	{
		void AddToast(string title, IEnumerable<string> messages, ToastrType type);
		string ToJson();

		List<Toastr> Toasts { get; }
	}

	public enum ToastrType
	{
		Info,
		Success,
		Warning,
		Error
	}
}
