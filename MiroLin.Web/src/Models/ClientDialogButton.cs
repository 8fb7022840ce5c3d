using System;

namespace MiroLin.Web.Models
{
	/// <summary>A button of an action's confirmation dialog: its caption (read when shown), the client function and whether the server action runs.</summary>
	public class ClientDialogButton
	{
		private Func<string> _captionFunc;
		public string Caption => _captionFunc?.Invoke();
		public bool IsServerAction { get; set; }
		public string ClientFunctionName { get; set; }
		public ButtonOrderPriority Priority { get; set; }
		public void SetCaptionFunc(Func<string> captionFunc) => _captionFunc = captionFunc;
	}
}
