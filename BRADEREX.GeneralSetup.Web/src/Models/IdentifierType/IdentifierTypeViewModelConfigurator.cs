/*
 * Sets how identifier type entities are captioned and laid out on their edit card. GetCaptionId
 * takes the caption from Code through the base helper. InitializeCustomDisplay runs the base
 * display setup, then gives each of the five fields a card position and puts it into one shared
 * property group. No page, tab group or extra HTML classes are set here.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.IdentifierType
{
	public class IdentifierTypeViewModelConfigurator : ViewModelConfigurator<BL.IdentifierType, short>
	{
		/// <summary>
		/// Caption comes from Code.
		/// </summary>
		public override string GetCaptionId(object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		/// <summary>
		/// Builds the edit card with five fields in one group.
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();


			// Pre-increment gives the sequence 0 to 4: Code, Description, MaxLength, Mask,
			// IsPredefined.
			int orderCard = 0;

			// One group instance is passed to every field, so all five belong to the same group.
			var groupCard =
				new PropertyGroup();



			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.Code),
								orderCard), groupCard);

			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.Description),
								++orderCard), groupCard);

			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.MaxLength),
								++orderCard), groupCard);

			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.Mask),
								++orderCard), groupCard);

			// IsPredefined takes the last position, 4; a field added after it with ++orderCard
			// would get 5.
			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.IsPredefined),
								++orderCard), groupCard);
		}
	}
}
