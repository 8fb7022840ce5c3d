/*
 * Generic card setup for group entities built on GroupBase. It places Code and Description, in
 * order, inside one group captioned "Entities" that uses a responsive grid layout. The caption id
 * is the entity's Code. Derived configurators can read _index and _group to continue the ordering
 * and add properties to the same group.
 */
namespace BRADEREX.GeneralSetup.Web.Models.GroupsBase
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;

    using BRADEREX.GeneralSetup.BL;

    using MiroLin.BL;
    using MiroLin.Tools;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;

    public class GroupBaseVmConfigurator<TEntityGroup, TEntity2Group, TId> :
        ViewModelConfigurator<TEntityGroup, TId>
        where TEntityGroup : GroupBase<TEntity2Group, TId>
        where TEntity2Group : EntityVersioned<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Running order counter, post-incremented from its default 0, so Code gets 0 and
        /// Description gets 1, and it holds 2 afterwards.
        /// </summary>
        protected int _index;
        /// <summary>
        /// Assigned in InitializeCustomDisplay, so it is null until that method runs.
        /// </summary>
        protected PropertyGroup _group;

        public override string GetCaptionId(object entity)
        {
            return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();


            // The caption is fixed text rather than a resource string.
            _group = new PropertyGroup(
                    () => "Entities",
                    new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null)));

            //some ordering
            this.Define(x => x.Entity.Code).
                SetPropertyOrder(_index++).
                SetGroup(_group);

            this.Define(x => x.Entity.Description).
                SetPropertyOrder(_index++).
                SetGroup(_group);
        }
    }

}
