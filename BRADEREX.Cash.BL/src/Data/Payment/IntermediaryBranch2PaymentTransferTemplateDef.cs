/*
 * Sets up the security right, NHibernate mapping, validation and tree sort order for
 * IntermediaryBranch2PaymentTransferTemplate, an entity mapped as an extender of
 * PaymentTransferTemplate that carries intermediary bank data. The right definition reuses
 * PaymentTransferTemplateRights with an int-keyed extended repository. The map and the validator
 * agree on the BIC size: the column holds 12 characters, and the validator accepts 8, 11 or 12.
 * The comparer orders entities by the intermediary bank fields before any other sort group.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class IntermediaryBranch2PaymentTransferTemplateRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<IntermediaryBranch2PaymentTransferTemplate, int, MiroLin.Tech.BL.IRepositoryExtended<IntermediaryBranch2PaymentTransferTemplate, int>, PaymentTransferTemplateRights>
	{
	}

	public class IntermediaryBranch2PaymentTransferTemplateNhibMap : EntityExtenderNhibMap<IntermediaryBranch2PaymentTransferTemplate, PaymentTransferTemplate, int>
	{
		public IntermediaryBranch2PaymentTransferTemplateNhibMap()
		{
			// The table name is set through MappingConvention rather than by default naming, so
			// renaming the class does not move the table.
			MappingConvention.TableName(this, "INTBNK2PAYTM");
			
			// A length of 12 matches the longest BIC the validator accepts.
			this.Property(x => x.IntrmBnkBIC, opt => opt.Length(12));
		}
	}

	public class IntermediaryBranch2PaymentTransferTemplateValidator : MiroLin.BL.Validation.ValidationDefEx<IntermediaryBranch2PaymentTransferTemplate>
	{
		public IntermediaryBranch2PaymentTransferTemplateValidator()
		{
			this.ValidateInstance
				.By((ent, validationContext) =>
				{
					// A null or whitespace BIC passes. Otherwise only the length is checked:
					// exactly 12, 11 or 8 non-whitespace characters, so a 9-character value fails.
					if (!string.IsNullOrWhiteSpace(ent.IntrmBnkBIC) &&
						!System.Text.RegularExpressions.Regex.Match(ent.IntrmBnkBIC, "^([a-zA-Z0-9\\S]{12})$|^([a-zA-Z0-9\\S]{11})$|^([a-zA-Z0-9\\S]{8})$").Success)
					{
						// The error is bound to IntrmBnkBIC through the
						// IPaymentTransferIntermediaryBranch interface, not through the entity
						// type.
						validationContext.AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR.ErrBicIdentifierHasWrongLength, x => x.IntrmBnkBIC);
						return false;
					}

					return true;
				});
		}
	}

	public class IntermediaryBranch2PaymentTransferTemplateTreeComparer : EntityTreeComparer<IntermediaryBranch2PaymentTransferTemplate>
	{
		protected override void Init()
		{
			// The properties are compared in the order they are added, starting with BIC and
			// ending with the second address line.
			var byDescription = new EntityTreeSortGroup<IntermediaryBranch2PaymentTransferTemplate>();
			byDescription.AddProperty(e => e.IntrmBnkBIC);
			byDescription.AddProperty(e => e.IntrmBnkBranchName);
			byDescription.AddProperty(e => e.IntrmBnkZIP);
			byDescription.AddProperty(e => e.IntrmBnkCountry);
			byDescription.AddProperty(e => e.IntrmBnkCity);
			byDescription.AddProperty(e => e.IntrmBnkAddr1);
			byDescription.AddProperty(e => e.IntrmBnkAddr2);
			// The group is registered before base.Init runs.
			AddBeforeOtherGroup(byDescription);

			base.Init();
		}

	}
}
