/*
 * Configures how XEyeTicketVM cards behave and render. It adds Accept and Decline buttons that
 * call XEyeTicketController and run client-side handlers. It then lays the ticket's properties out
 * over three pages: a summary table, an entity display panel and a table of approval steps with
 * each step's user actions nested inside. Internal identifiers are excluded from the output. A
 * single propertyOrder counter runs through every page, so property order is continuous across the
 * whole card rather than restarting on each page.
 */
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.XEyeProcess;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Administration.Web.ViewModels.XEyeProcess;

namespace BRADEREX.Administration.Web.Models.XEyeProcess
{
  public class XEyeTicketVMConfigurator : ViewModelConfigurator<XEyeTicketVM, long>
  {
    /// <summary>
    /// The base call always passes availability mode 8, whatever customAvailability holds, and both
    /// buttons added here use the same mode 8.
    /// </summary>
    protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
    {
      // The null check runs before the base call, so a null model fails before any action is
      // registered.
      if (model == null)
        throw new ArgumentNullException("model");
      base.InitializeActions(model, 8);
      // Accept becomes a primary card button styled btn-info, and clicking it runs the accept
      // function on the XEyeProcessInstance entry of braderex.moduleData.
      model
        .AddCardAction<XEyeTicketController>(c => c.Accept(0, null, null))
        .SetAvailabilityMode(8)
        .SetPrimaryCardButton(true, false, "btn-info")
        .SetClientFunction("braderex.moduleData[\"braderex.XEyeProcessInstance\"].accept");

      // Decline mirrors Accept but uses the btn-warning style and the decline client function.
      model
        .AddCardAction<XEyeTicketController>(c => c.Decline(0, null, null))
        .SetAvailabilityMode(8)
        .SetPrimaryCardButton(true, false, "btn-warning")
        .SetClientFunction("braderex.moduleData[\"braderex.XEyeProcessInstance\"].decline");
    }

    protected override void InitializeCustomDisplay()
    {
      base.InitializeCustomDisplay();

      // Post-increment hands out 0 to 6 on the default page, then 7 to EntityDisplayModel and 8 to
      // Steps, so adding a property earlier shifts every later one.
      int propertyOrder = 0;
      PageGroup defaultPageGroup = new PageGroup(0, true);

      #region Default Page

			// Page titles are supplied as lambdas, so the resource string is read when the title
			// is needed; the three pages use indexes 0, 1 and 2.
			Page page = new Page(() => { return MiroLin.Tech.BL.SR.XEyeTicket; }, 0);
      // Every summary field below shares this one group, so they render together as rows of a
      // single table.
      PropertyGroup propertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null));

      Define(e => e.Entity.TypeName)
        .SetPageToGroup(defaultPageGroup, page)
        .SetGroup(propertyGroup)
        .SetPropertyOrder(propertyOrder++);

      Define(e => e.Entity.RightStr)
        .SetPageToGroup(defaultPageGroup, page)
        .SetGroup(propertyGroup)
        .SetPropertyOrder(propertyOrder++);

      Define(e => e.Entity.EntityVersion)
        .SetPageToGroup(defaultPageGroup, page)
        .SetGroup(propertyGroup)
        .SetPropertyOrder(propertyOrder++);

      Define(e => e.Entity.Status)
        .SetPageToGroup(defaultPageGroup, page)
        .SetGroup(propertyGroup)
        .SetPropertyOrder(propertyOrder++);

      Define(e => e.Entity.CreatedBy)
        .SetPageToGroup(defaultPageGroup, page)
        .SetGroup(propertyGroup)
        .SetPropertyOrder(propertyOrder++);

      Define(e => e.Entity.CreationDateTime)
        .SetPageToGroup(defaultPageGroup, page)
        .SetGroup(propertyGroup)
        .SetPropertyOrder(propertyOrder++);

      Define(e => e.Entity.VizualizationType)
        .SetPageToGroup(defaultPageGroup, page)
        .SetGroup(propertyGroup)
        .SetPropertyOrder(propertyOrder++);
      #endregion

      PageGroup pageGroup = new PageGroup(0, false);

      #region XEyeProcessInstanceData Page
			Page entityPage = new Page(() => { return MiroLin.Tech.BL.SR.Entity; }, 1);

      // The entity page sits in the second page group but is tied back to the default page. Its
      // content is drawn by the custom XEyeEntityDisplayPanel type rather than the standard
      // editors.
      Define(e => e.Entity.EntityDisplayModel)
        .SetPageToGroup(pageGroup, entityPage)
        .SetGlobalPage(page)
		.SetPropertyOrder(propertyOrder++)
        .SetCustomDataType("XEyeEntityDisplayPanel", MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.XEyeEntityDataPanel);
      #endregion
      #region Steps Page
      Page stepsPage = new Page(() => { return BRADEREX.Administration.Web.SR.Steps; }, 2);
      PropertyGroup propertyGroup1 = new PropertyGroup(() => { return BRADEREX.Administration.Web.SR.Steps; }, true);
      PropertyGroup stepPropertyGroup = new PropertyGroup(null, new TableLayoutBuilder());

      // Steps is shown as a child entity table inside its own titled group on the steps page.
      Define(e => e.Entity.Steps)
        .SetPageToGroup(pageGroup, stepsPage).SetGlobalPage(page).SetGroup(propertyGroup1)
        .SetPropertyOrder(propertyOrder++)
        .SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.ChildEntityTable, true, false);

      // Each of these child items becomes a column of the steps table, kept together by
      // stepPropertyGroup.
      DefineOrderedChildItem(e => e.Entity.Steps, e => e.StepDefinition.Order).SetGroup(stepPropertyGroup);
      DefineOrderedChildItem(e => e.Entity.Steps, e => e.Status).SetGroup(stepPropertyGroup);
      DefineOrderedChildItem(e => e.Entity.Steps, e => e.StepDefinition.ApprovalType).SetGroup(stepPropertyGroup);
      // The description cell spans five table columns.
      DefineOrderedChildItem(e => e.Entity.Steps, e => e.StepDefinition.Description).SetGroup(stepPropertyGroup).SetTableColspan(5);
      // Each step's UsersActions list is rendered as a nested extending table, whose columns are
      // defined next.
      DefineOrderedChildItem(e => e.Entity.Steps, e => e.UsersActions).SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.ExtendingTable, false, false);
      // Each column header comes from a resource string, and the user fields show only the Code of
      // User and of OnBehalfOf.
      DefineChildTableField(e => e.Entity.Steps, e => e.UsersActions, e => e.Action).SetTableField(BRADEREX.Administration.Web.SR.StepUserAction, GetIndex());
      DefineChildTableField(e => e.Entity.Steps, e => e.UsersActions, e => e.DateTime).SetTableField(BRADEREX.Administration.Web.SR.EventDateTime, GetIndex());
      DefineChildTableField(e => e.Entity.Steps, e => e.UsersActions, e => e.User.Code).SetTableField(MiroLin.BL.SR.User, GetIndex());
      DefineChildTableField(e => e.Entity.Steps, e => e.UsersActions, e => e.Comment).SetTableField(ALRIMEX.Web.Main.SR.Comments, GetIndex());
      DefineChildTableField(e => e.Entity.Steps, e => e.UsersActions, e => e.Origin).SetTableField(MiroLin.Tech.BL.SR.UserOrigin, GetIndex());
      DefineChildTableField(e => e.Entity.Steps, e => e.UsersActions, e => e.OnBehalfOf.Code).SetTableField(MiroLin.Tech.BL.SR.OnBehalfOf, GetIndex());

      // The step Id is carried as a hidden input rather than shown, and Owner is skipped entirely.
      DefineOrderedChildItem(e => e.Entity.Steps, e => e.Id).SetHiddenInput(false, true);
      DefineOrderedChildItem(e => e.Entity.Steps, e => e.Owner).SetToSkip();
      #endregion

      // These identifiers and the raw Right value are left out of the card; the readable RightStr
      // already appears on the default page.
      Define(e => e.Entity.ClassId)
        .SetToSkip();

      Define(e => e.Entity.ShadowCopyId)
        .SetToSkip();

      Define(e => e.Entity.EntityType)
        .SetToSkip();

      Define(e => e.Entity.EntityId)
        .SetToSkip();

      Define(e => e.Entity.EntityRevisionNumber)
        .SetToSkip();

      Define(e => e.Entity.Right)
        .SetToSkip();
    }
  }
}
