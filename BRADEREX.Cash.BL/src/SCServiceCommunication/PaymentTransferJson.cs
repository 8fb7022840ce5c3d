/*
 * Defines the JSON form of a standard payment transfer and its mapper to and from
 * PaymentTransferBaseSetup. The payload adds a creditor code and six intermediary-agent fields to
 * the base payload. When mapping from JSON to setup, an AfterMap step copies CreditorCode once the
 * inherited mappings have run. When mapping from setup to JSON, the six intermediary fields are
 * excluded from mapping.
 */
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.GeneralSetup.BL;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using Newtonsoft.Json;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("PaymentTransfer", typeof(SR))]
	public class PaymentTransferJson : PaymentTransferBaseJson
	{
		#region Additional fields from PaymentTransferBase

		/// <summary>
		/// JsonProperty Order fixes where each added field appears in the serialized output
		/// relative to the base payload's ordered members.
		/// </summary>
		[JsonProperty(Order = 159)]
		public string CreditorCode { get; set; }

		#endregion

		#region Additional fields from PaymentTransferProperties

		[JsonProperty(Order = 241)]
		public string IntermdediaryAgtBIC { get; set; }

		[JsonProperty(Order = 242)]
		public string IntermdediaryAgtName { get; set; }

		[JsonProperty(Order = 243)]
		public string IntermdediaryAgtAdressLine1 { get; set; }

		[JsonProperty(Order = 244)]
		public string IntermdediaryAgtAdressLine2 { get; set; }

		[JsonProperty(Order = 245)]
		public string IntermdediaryAgtAdressLine3 { get; set; }

		[JsonProperty(Order = 246)]
		public string IntermdediaryAgtCountryCode { get; set; }

		#endregion
	}

	public class PaymentTransferSetupMapper : PaymentTransferSetupMapperBase<PaymentTransferJson>
	{
		public PaymentTransferSetupMapper()
		{
			// after map
			JsonToSetup.AfterMap(delegate (PaymentTransferJson json, PaymentTransferBaseSetup setup)
			{
				setup.CreditorCode = json.CreditorCode;
			});

			// Ignore stops AutoMapper from filling these members and from reporting them as
			// unmapped when the configuration is validated.
			SetupToJson
				.ForMember(t => t.IntermdediaryAgtBIC, opt => opt.Ignore())
				.ForMember(t => t.IntermdediaryAgtName, opt => opt.Ignore())
				.ForMember(t => t.IntermdediaryAgtAdressLine1, opt => opt.Ignore())
				.ForMember(t => t.IntermdediaryAgtAdressLine2, opt => opt.Ignore())
				.ForMember(t => t.IntermdediaryAgtAdressLine3, opt => opt.Ignore())
				.ForMember(t => t.IntermdediaryAgtCountryCode, opt => opt.Ignore());
		}
	}
}
