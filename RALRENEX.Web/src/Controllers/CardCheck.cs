using System;
using System.Collections.Generic;
using MiroLin.BL.Serialization;

namespace RALRENEX.Web.Controllers
{
	/// <summary>The answer of a card's check before saving (the transactions' and the financing lines' Validate).</summary>
	internal static class CardCheck
	{
		/// <summary>JSON with errorStatus "succeed", or "failed" and the model state's errors joined by a comma and a line break.</summary>
		internal static string Answer(bool isValid, IEnumerable<string> errors)
		{
			var model = isValid
				? new { errorStatus = "succeed", message = "" }
				: new { errorStatus = "failed", message = string.Join(string.Concat(",", Environment.NewLine), errors) };
			return JSON.SerializeObject(model, new Newtonsoft.Json.JsonConverter[] { new Newtonsoft.Json.Converters.StringEnumConverter() });
		}
	}
}
