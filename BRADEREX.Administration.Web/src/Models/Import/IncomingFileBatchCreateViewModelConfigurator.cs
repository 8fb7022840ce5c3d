/*
 * Sets up the create form for an incoming file batch with three fields in this order: duplicate
 * permission, import structure and attachment type. All three share one property group on the bank
 * file information page of the first page group. The structure lookup shows each structure's code
 * and offers only structures used for import. The type lookup shows names and is disabled, so it
 * keeps the value the entity sets when it is built.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using Newtonsoft.Json;

namespace BRADEREX.Administration.Web.Models.Import
{
	public class IncomingFileBatchCreateViewModelConfigurator : ViewModelConfigurator<IncomingFileBatchCreator, long>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			var generalPageGroup = new PageGroup(0);
			var bankFilePage = new Page(() => SR.BankFileInformationPage, 0);
			// The first field takes order 0 and each later field pre-increments it, giving
			// positions 0, 1 and 2.
			var order = 0;
			var generalPropertyGroup = new PropertyGroup();

			Define(o => o.Entity.IsAllowedToDuplicate)
				.SetPropertyOrder(order)
				.SetGroup(generalPropertyGroup)
				.SetPageToGroup(generalPageGroup, bankFilePage)
				.SetDisplayName(MiroLin.Tech.BL.SR.IsAllowedToDuplicate);

			var importStructureProperty = Define(e => e.Entity.ImportStructure)
				.SetPropertyOrder(++order)
				.SetGroup(generalPropertyGroup)
				.SetPageToGroup(generalPageGroup, bankFilePage)
				.SetLookupDisplayProperty<Structure>(sr => sr.Code);

			var lookupFilters = new EntityFilterParametersBuilder<Structure, long>();
			// Only structures whose UsedIn equals the string form of StructureUsageType.Import are
			// offered in the lookup.
			lookupFilters.Add(entity => entity.UsedIn, FilterOperator.Equal, StructureUsageType.Import.ToStringEnumVal(), true);
			// The builder is cast explicitly to EntityFilterParameters, the type
			// SetLookupPropertyFilters takes.
			importStructureProperty.SetLookupPropertyFilters((EntityFilterParameters)lookupFilters);
			
			// Type is shown but disabled, so the user sees the preset IMPORT_FILE attachment type
			// and cannot pick another.
			Define(e => e.Entity.Type)
				.SetPropertyOrder(++order)
				.SetGroup(generalPropertyGroup)
				.SetPageToGroup(generalPageGroup, bankFilePage)
				.SetLookupDisplayProperty<MiroLin.Tech.BL.Attachments.AttachmentType>(r => r.Name)
				.SetDisabled(true);
		}
	}
}
