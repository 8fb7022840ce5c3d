using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System.Diagnostics.CodeAnalysis;
using MiroLin.Tech.BL;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web;
using System.Web.Mvc;
using System.Web.Security;
using MiroLin.Tech.BL.Reporting;
using Structure = MiroLin.Tech.BL.ExportImport.Structure;

namespace BRADEREX.Administration.Web.Models.ExportImport 
{
	/// <summary>
	/// Sets up the editing form for import/export structures: the pages, the groups and the order
	/// of each field.
	/// </summary>
	public class StructureViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<Structure, long>
	{ 
		public override string GetCaptionId(object entity)
		{
			// The caption comes from the structure's Code.
			return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		/// implement this to provide entity ViewModel-specific inner customization
		protected override void InitializeCustomDisplay()
		{
			// Base setup runs first so the definitions below are applied on top of it.
			base.InitializeCustomDisplay();

			var mainPage = new PageGroup(order: 0);
			// Page order is built by pre-assignment increments: general info is 0, then fields 1,
			// duplicates 2, prefiltering 3, sandbox 4. A page inserted in the middle needs its own
			// increment so the later ones shift.
			int mainCaseChanger = 0;
			var generalInfoPage = new Page(() => ALRIMEX.Web.Main.SR.GeneralInformation, mainCaseChanger);
			var fieldsPage = new Page(() => MiroLin.Tech.BL.SR.Fields, mainCaseChanger += 1);
			var dupStratPage = new Page(() => MiroLin.Tech.BL.SR.EntityName_ImportDuplicatesStrategy, mainCaseChanger += 1);
			var prefiltPage = new Page(() => MiroLin.Tech.BL.SR.Prefiltering, mainCaseChanger += 1);
			var testingPage = new Page(() => MiroLin.Tech.BL.SR.Sandbox, mainCaseChanger += 1);
			// One counter orders every property on the form, starting at 1 with Code, since each
			// Define uses the pre-increment.
			int generalInfoCaseChanger = 0;
			var generalInfoPropGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.GeneralInformation);
			Define(_ => _.Entity.Code).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(generalInfoPropGroup).SetPageToGroup(mainPage, generalInfoPage);
			Define(_ => _.Entity.Description).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(generalInfoPropGroup)
				.SetPageToGroup(mainPage, generalInfoPage);
			// The two false flags on the tree and on the call are passed through unchanged; their
			// meaning lies in DropDownTreeHelper.
			Define(_ => _.Entity.EntityPath).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(generalInfoPropGroup)
				.SetPageToGroup(mainPage, generalInfoPage).SetDropDownTree(() => DropDownTreeHelper.GetTypesTree(false, false), false, false);
			Define(_ => _.Entity.DefaultRowType).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(generalInfoPropGroup)
				.SetPageToGroup(mainPage, generalInfoPage);
			Define(_ => _.Entity.UsedIn).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(generalInfoPropGroup)
				.SetPageToGroup(mainPage, generalInfoPage);
			// The "CustomStringList" data type has to go with SetCustomStringList so the editor
			// renders a dropdown from the supplied list; the lambda delays building the list until
			// the form needs it.
			// The format fields stay on the general info page but sit in their own group; the
			// "structure-formats-cont" class is the hook for styling that block.
			var formatsInfoPropGroup = new PropertyGroup(() => SR.Formats) { PanelCustomClass = "structure-formats-cont" };
			Define(_ => _.Entity.DefaultDelimiter).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(formatsInfoPropGroup)
				.SetPageToGroup(mainPage, generalInfoPage);

			// EntityType and Encoding are skipped so only EntityPath and EncodingName are edited
			// and shown.
			Define(v => v.Entity.EntityType).SetToSkip();
			// This version's Structure holds no script path, multi-row flag, import helper name, encoding, formats, duplicate or
			// prefilter strategies (its import reads UTF-8 lines): their fields and the sandbox slot (GuidFormat) are not defined.
			
			var fieldsPropGroup = new PropertyGroup(() => SR.FileFields) { PanelCustomClass = "file-fields-panel" };
			// The shared counter keeps running past the general page, so field, strategy,
			// prefilter and test properties get orders after all general and format fields;
			// resetting it would make orders collide across pages.
			Define(_ => _.Entity.Fields).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(fieldsPropGroup).SetPageToGroup(mainPage, fieldsPage)
				.SetCustomDataType("StructureRowFields");
			var ppfPropGroup = new PropertyGroup(() => SR.PostProcFields) { PanelCustomClass = "post-process-fields-panel" };
			Define(_ => _.Entity.ProcFields).SetPropertyOrder(++generalInfoCaseChanger).SetGroup(ppfPropGroup).SetPageToGroup(mainPage, fieldsPage)
				.SetCustomDataType("StructurePostProcFields");
			// The "hidden-for-export" class on this and the two groups below lets the page hide
			// duplicate strategies, prefiltering and the sandbox when the structure is used for
			// export; remove it and those panels show for export too.
			var idsPropGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.Strategies) { PanelCustomClass = "duplicates-import-strategies-panel hidden-for-export" };
			// This group shares its caption with the duplicate strategies group, so only its CSS
			// class and its page tell them apart.
			var ipsPropGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.Strategies) { PanelCustomClass = "import-prefiltering-strategies-panel hidden-for-export" };
			var tspPropGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.TestImport) { PanelCustomClass = "test-struct-panel hidden-for-export" };
			// GuidFormat is bound here only to give the test sandbox panel a slot on the page; the
			// "StructureTest" data type decides what renders, and the 10000 passed to SetDisplay
			// is kept as is.
		}
	}
}
