using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MiroLin.Web.Models
{
	/// <summary>One toast message box: a title, its lines and its kind.</summary>
	public class Toastr
	{
		public string Title { get; set; }
		public IList<string> Messages { get; set; }
		public ToastrType Type { get; set; }
	}

	/// <summary>Collects the toasts until a page draws them: kept in the user's session, so that a card's toast reaches the page
	/// its redirect opens (without a session, those of this response).</summary>
	public class ToastrHelper : IToastrHelper
	{
		private readonly List<Toastr> _toasts = new List<Toastr>();

		public List<Toastr> Toasts
		{
			get
			{
				var session = System.Web.HttpContext.Current?.Session;
				return session == null ? _toasts : (List<Toastr>)(session[nameof(Toasts)] ?? (session[nameof(Toasts)] = new List<Toastr>()));
			}
		}

		public void AddToast(string title, IEnumerable<string> messages, ToastrType type) =>
			Toasts.Add(new Toastr { Title = title, Messages = (messages ?? Enumerable.Empty<string>()).ToList(), Type = type });

		public string ToJson() => JsonConvert.SerializeObject(Toasts.Select(t => new { title = t.Title, messages = t.Messages, type = t.Type.ToString().ToLowerInvariant() }));
	}
}
