/*
 * Sets up how AddressType entities are displayed: the card caption is taken from the entity's
 * Code, and Code, Description and CanBeMultiple are given display orders and placed in one shared
 * property group.
 */
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.AddressType
{
    public class AddressTypeViewModelConfigurator : ViewModelConfigurator<BRADEREX.GeneralSetup.BL.AddressType, short>
    {
        public override string GetCaptionId(object entity)
        {
            // The caption id is read from the Code property of the entity passed in.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }
       
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Post-increment on Description means Code and Description both get order 0, and
            // CanBeMultiple gets 1.
            int order = 0;

            // A single PropertyGroup instance is shared by all three properties below, so they are
            // assigned to the same group.
            var notDefaultGroup = new PropertyGroup();
GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Code),  order), notDefaultGroup);
GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.Description),  order++), notDefaultGroup);
GroupPropertyDescriptor.SetGroup( PropertyOrderPropertyDescriptor.SetPropertyOrder(Define(e => e.Entity.CanBeMultiple),  order), notDefaultGroup);
        }
    }
}
