/*
 * Sets how a revision view is shown. Revision metadata comes first, then the audited entity, its
 * extenders and UDFs. The entity is marked complex and passed to SetCustomViewModelConfigurator,
 * so its own fields follow that configuration.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Envers;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace ALRIMEX.Web.Main.Models.AuditModel
{
    public class RevisionViewModelConfigurator<TEntity, TId> : VMConfigurator<RevisionViewModel<TEntity, TId>, TId>
        where TEntity : class, IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Post-increment numbers RevisionInfo 0, SerialNumber 1 through RevisionType 5, Entity
            // 6, Extenders 7 and UDFs 8. The last call skips ++ because nothing comes after it.
            var indexOfProperty = 0;

            this.Define<RevisionModel>(m => m.RevisionInfo).SetPropertyOrder(indexOfProperty++);
            this.Define(m => m.RevisionInfo.SerialNumber).SetDisplayName(SR.SerialNumber).SetPropertyOrder(indexOfProperty++);
            this.Define(m => m.RevisionInfo.RevisionNumber).SetDisplayName(SR.RevisionNumber).SetPropertyOrder(indexOfProperty++);
            this.Define(m => m.RevisionInfo.RevisionDateTime).SetDisplayName(SR.RevisionDateTime).SetPropertyOrder(indexOfProperty++);
            this.Define(m => m.RevisionInfo.UserCode).SetDisplayName(SR.UserCode).SetPropertyOrder(indexOfProperty++);
            this.Define(m => m.RevisionInfo.RevisionType).SetDisplayName(SR.RevisionType).SetPropertyOrder(indexOfProperty++);
            // EntityId and RevisionId get no order; they are kept as hidden inputs, not displayed
            // fields.
            this.Define(m => m.RevisionInfo.EntityId).SetHiddenInput();
            this.Define(m => m.RevisionInfo.RevisionId).SetHiddenInput();

            var entityDescriptor = this.Define(m => m.AuditedEntity.Entity).SetPropertyOrder(indexOfProperty++).SetPropertyComplex();
            base.SetCustomViewModelConfigurator(entityDescriptor);

            this.Define(m => m.AuditedEntity.Extenders).SetPropertyOrder(indexOfProperty++);

            this.Define(m => m.AuditedEntity.UDFs).SetPropertyOrder(indexOfProperty);
        }
    }
}
