/*
 * Maps payment transfer templates to the PAYTM table through NHibernate mapping by code, leaving
 * table, component and participant naming to shared conventions and limiting the two text columns.
 */
#region using directives

using MiroLin.BL;

using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.Cash.BL.Data.Transaction;
#endregion

namespace BRADEREX.Cash.BL.Data.Payment
{
	#region class PaymentTransferTemplateNhibMap
	public class PaymentTransferTemplateNhibMap : ClassMapping<PaymentTransferTemplate>
	{
		#region static
		public const string TABLE_NAME = "PAYTM";
		public const string TABLE_PREFIX = "PAYTM_";
		#endregion

		#region constructors
		public PaymentTransferTemplateNhibMap()
		{
			MappingConvention.TableName(this, TABLE_NAME);
			MappingConvention.BasePropName<PaymentTransferTemplate, PaymentTransferTemplateGeneralInfo>(this, t => t.GeneralInfo, "GNRL");
			this.MapParticipants<PaymentTransferTemplate, PaymentTransferTemplateParticipants>();
			MappingConvention.BasePropName(this, t => t.Properties, "PRP");
			Property(x => x.Code,
				map =>
				{
					// These lengths match the validator's limits: 10 for Code, and 125 for
					// Description below.
					map.Length(10);
				});
			Property(x => x.Description,
				map =>
				{
					map.Length(125);
				});
		}
		#endregion
	}
	#endregion
}
