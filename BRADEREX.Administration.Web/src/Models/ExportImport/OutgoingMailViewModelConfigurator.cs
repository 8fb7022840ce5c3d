/*
 * Configures how an outgoing-mail entity, keyed by a long, is captioned and laid out for display
 * and editing. The caption comes from the entity's Code. On top of the base display setup, each
 * field gets an order, a group and, for some, a required flag or data type. One counter runs
 * across both groups, so the order follows declaration order rather than restarting per group.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    public class OutgoingMailViewModelConfigurator : ViewModelConfigurator<OutgoingMail, long>
    {
        /// <summary>
        /// Passes a selector for Entity.Code to the base helper, which derives the caption id from
        /// the given entity.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base setup runs before the definitions below.
            base.InitializeCustomDisplay();

            // The counter is shared by both groups and pre-incremented, so Code gets 0,
            // Description 1, Notes 2, ToEmail 3 and so on through EmailText at 7. Inserting a
            // field shifts every later order.
            var groupOrder = 0;

            var generalInfoGroup = new PropertyGroup(() => SR.GeneralInfo);

            Define(e => e.Entity.Code)
                .SetPropertyOrder(groupOrder)
                .SetGroup(generalInfoGroup);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(++groupOrder)
                .SetGroup(generalInfoGroup)
                .SetRequired();

            Define(e => e.Entity.Notes)
                .SetKendoEditor()
                .SetPropertyOrder(++groupOrder)
                .SetGroup(generalInfoGroup);


            var mailOptionsGroup = new PropertyGroup(() => SR.MailTemplate);

            // Of the three addresses, only ToEmail is required; CC and BCC share the email data
            // type but are optional.
            Define(e => e.Entity.ToEmail)
                .SetDataType(DataType.EmailAddress)
                .SetPropertyOrder(++groupOrder)
                .SetGroup(mailOptionsGroup)
                .SetRequired();

            Define(e => e.Entity.CCEmail)
                .SetDataType(DataType.EmailAddress)
                .SetPropertyOrder(++groupOrder)
                .SetGroup(mailOptionsGroup);

            Define(e => e.Entity.BCCEmail)
                .SetDataType(DataType.EmailAddress)
                .SetPropertyOrder(++groupOrder)
                .SetGroup(mailOptionsGroup);

            Define(e => e.Entity.EmailSubject)
                .SetPropertyOrder(++groupOrder)
                .SetGroup(mailOptionsGroup)
                .SetRequired();

            // Like Notes, the body is marked for the Kendo editor.
            Define(e => e.Entity.EmailText)
                .SetKendoEditor()
                .SetPropertyOrder(++groupOrder)
                .SetGroup(mailOptionsGroup);
        }
    }
}
