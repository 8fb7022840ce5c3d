/*
 * Sets up the shared display of template view models. The caption comes from the template code,
 * the owning user is a hidden input, and code, public flag, description and default flag are
 * placed in one template-data group. A counter passed by reference assigns their order, so
 * overrides of InitializeIdentification can continue the numbering.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;
using MiroLin.Tech.BL.EntityTemplates;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public abstract class TemplateViewModelConfiguratorBase<TTemplateVM> : ViewModelConfigurator<TTemplateVM, int>
        where TTemplateVM : class, IEntityTemplate, IEntityTemplateVM, IViewModel, IEntity<int>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The order counter starts at zero. After the base InitializeIdentification it holds
            // 4, since its four fields take orders 0 to 3.
            var i = 0;
            InitializeIdentification(ref i);
            Define(e => e.Entity.TemplateUser).SetHiddenInput();
        }

        protected virtual void InitializeIdentification(ref int i)
        {
            var groupPropertyIdentification = new PropertyGroup(()=>MiroLin.Web.SR.TemplateData, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.Code).SetPropertyOrder(i++).SetGroup(groupPropertyIdentification);
            // IsPublic is read through an IEntityTemplateVM cast of the entity rather than
            // directly.
            Define(e => ((IEntityTemplateVM) e.Entity).IsPublic).SetPropertyOrder(i++).SetGroup(groupPropertyIdentification);
            Define(e => e.Entity.Description).SetPropertyOrder(i++).SetGroup(groupPropertyIdentification);
            Define(e => e.Entity.IsDefault).SetPropertyOrder(i++).SetGroup(groupPropertyIdentification);
        }
    }
}
