/*
 * Configures view models of entity extenders. The Id property gets controller info built from this
 * configurator's localized area name and is made extension-mandatory. That is done either
 * unconditionally, when a subclass turns IsExtenderMandatory on, or through the
 * HideExtenderCheckbox condition, which checks whether the related XEye entity is edit-locked.
 * MasterCode is skipped.
 */
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.XEye;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class ExtenderVMConfigurator<TExtender, TId> : VMConfigurator<TExtender, TId>
        where TExtender : IEntityExtender, IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        /// <summary>
        /// Subclasses return true to make the extension mandatory for every model; the default
        /// false defers to HideExtenderCheckbox at render time.
        /// </summary>
        protected virtual bool IsExtenderMandatory
        {
            get { return false; }
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The descriptor is kept in a variable so the mandatory setting chosen below is
            // applied to the same Id definition.
            var descr =
                Define(e => e.Id)
                    .SetAdditionalControllerInfo(GetAdditionalControllerInfo(GetType().GetLocalizedAreaName(), false));

            if (IsExtenderMandatory)
            {
                descr
                    .SetExtensionMandatory(true);
            }
            else
            {
                descr
                    .SetExtensionMandatory(HideExtenderCheckbox, ConditionalFunctionUsage.Or);
            }

            Define(e => e.MasterCode)
                .SetToSkip(true);
        }

        /// <summary>
        /// Finds the XEye entity first in the view's "Entity" metadata property, then in the
        /// model's MasterEntity. It returns false when neither yields one, so no edit lock is
        /// assumed.
        /// </summary>
        private static bool HideExtenderCheckbox(HtmlHelper html, object model)
        {
            var entityProperty =
                html.ViewData.ModelMetadata.Properties.FirstOrDefault(p => string.CompareOrdinal(p.PropertyName, "Entity") == 0);

            var xEyeEntity = entityProperty?.Model as IEntityWithXEye;
            if (xEyeEntity == null)
            {
                var entityWithExtenders = model as IEntityWithExtenders;
                // Reached only when the metadata route gives nothing, for example when the model
                // itself implements IEntityWithExtenders.
                xEyeEntity = entityWithExtenders?.MasterEntity as IEntityWithXEye;
            }

            if (xEyeEntity == null)
            {
                return false;
            }

            return xEyeEntity.XEyeState.IsEditLocked();
        }
    }
}
