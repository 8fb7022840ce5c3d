/*
 * Registers this module's web components in a Castle Windsor container when Windsor runs the
 * installer through Install. It first registers three open-generic controller helper interfaces
 * with module-specific implementations, which are chosen through a strategy built from this
 * module's assembly names. It then registers one transient controller per entity type, each under
 * IIxnedorBaseController, with a component name built from the entity type and the module's area
 * name. Last come a singleton custom validator provider and a widget provider. The registrations
 * within Install have no ordering dependency on each other, since Windsor resolves lazily.
 */
using System;
using BRADEREX.AccAuthorization.Web.Controllers.Base;
using MiroLin.BL.WindsorTools;
using Castle.MicroKernel.Registration;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System.Reflection;
using MiroLin.Web.Widgets;
using BRADEREX.AccAuthorization.Web.Validation;
using ALRIMEX.Web.Main.Models.Validation;
using BRADEREX.AccAuthorization.Web.Models.Setup;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Company;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Correspondence;
using BRADEREX.AccAuthorization.Web.Models.Correspondence;
using MiroLin.Web.FunctionalRights;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using BRADEREX.AccAuthorization.BL.Reporting;
using BRADEREX.AccAuthorization.Web.Models.Reports;
using ALRIMEX.Web.Main.Controllers.Reporting;
using BRADEREX.AccAuthorization.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using MiroLin.BL;

namespace BRADEREX.AccAuthorization.Web {

    /// <summary>
    ///     Registers the controllers in the IoC tool installed (Windsor).
    /// </summary>
    /// <seealso cref="IWindsorInstaller" />
    public class WindsorIocInstaller : IWindsorInstaller {

        /// <summary>
        ///     Performs the installation in the <see cref="IWindsorContainer"/>.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="store">The configuration store.</param>
        public void Install(global::Castle.Windsor.IWindsorContainer container, global::Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) {
            // Without this guard the first Register call would fail with a NullReferenceException;
            // checking here reports the null as an ArgumentNullException that names the parameter.
            if ( container == null ) {
                throw new ArgumentNullException(nameof(container));
            }

            #region Registering a type that should only resolved when only this clients dependencies are being requested
            // A single strategy instance is built from the assembly names of this executing
            // assembly and shared by the three helper registrations below, so all of them pick
            // their implementation by the same rule.
            var aac2IocStrategy = new OnlyFromAssemblyGenericArgStrategy(OnlyFromAssemblyGenericArgStrategy.GetModuleAssemblyNames(Assembly.GetExecutingAssembly()));
            #endregion Registering a type that should only resolved when only this clients dependencies are being requested

            #region Helpers

            // The service and implementation are open generic types, so Windsor builds a closed
            // implementation for each closed IBaseGridControllerHelper request, with the strategy
            // deciding the implementation's generic arguments. The component name is the CLR type
            // name, which carries the arity suffix, e.g. "AccAuthModuleGridControllerHelper`2".
            container.Register(
             Component.For(typeof(IBaseGridControllerHelper<,>))
             .ImplementedBy(typeof(AccAuthModuleGridControllerHelper<,>), aac2IocStrategy)
                        .Named(typeof(AccAuthModuleGridControllerHelper<,>).Name)
                        .LifestyleTransient());

            // Same pattern for the three-parameter edit helper; its name ends in "`3", so it
            // cannot clash with the grid helper's name.
            container.Register(
             Component.For(typeof(IBaseEditControllerHelper<,,>))
             .ImplementedBy(typeof(AccAuthModuleEditControllerHelper<,,>), aac2IocStrategy)
                        .Named(typeof(AccAuthModuleEditControllerHelper<,,>).Name)
                        .LifestyleTransient());

            // Four-parameter helper for entities with attachments, named with a "`4" suffix, and
            // transient like the other helpers so every resolving controller gets its own
            // instance.
            container.Register(
             Component.For(typeof(ALRIMEX.Web.Main.Controllers.AttachmentController.IEntityWithAttachmentsControllerHelper<,,,>))
             .ImplementedBy(typeof(AccAuthModuleEntityWithAttachmentControllerHelper<,,,>), aac2IocStrategy)
                        .Named(typeof(AccAuthModuleEntityWithAttachmentControllerHelper<,,,>).Name)
                        .LifestyleTransient());
            #endregion Helpers

            #region Controllers

            // The area name is read once from this installer's type and reused for every
            // controller name below. Every controller name depends on it, so these registrations
            // stay separate from same-named entities registered by other modules.
            var areaName = ModuleDataAttribute.GetCurrentModuleAreaName(this.GetType());

            #region Entity Controllers            
            // The controller is read-only for companies. Forwarding to IFluentSecurityConfigurator
            // makes this single component resolvable under both interfaces, so any code that
            // collects security configurators also reaches this controller.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseReadOnlyWithExtentionsController<Company2Auth, int, Company2AuthIndexModel, ConfiguredCardModel<CompanyViewModelConfigurator>, CompanyRights>>()
                                    .Named(typeof(Company2Auth).GetModuleControllerComponentName(areaName))
                                    .LifestyleTransient());

            // The entity type appears twice here (as the first two generic arguments) and the key
            // type is short. The component name comes from the entity type alone, so registering a
            // second controller for CorrespondenceType in this area would give Windsor a duplicate
            // name if the extension returns the same string.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<CorrespondenceType, CorrespondenceType, short,
                                                                               CorrespondenceTypeIndexModel, ConfiguredCardModel<CorrespondenceTypeViewModelConfigurator>,
                                                                               CorrespondenceTypeRights>>()
                      .Named(typeof(CorrespondenceType).GetModuleControllerComponentName(areaName))
                      .LifestyleTransient());

            // This controller handles attachments and is tied to BankCorrespondenceFileStore. That
            // store gets its own controller in the next registration.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<EntityWithAttachmentsController<BankCorrespondenceHistory, BankCorrespondenceHistory, int,
                                                                               BankCorrespondenceHistoryIndexModel, BankCorrespondenceHistoryCardModel,
                                                                               BankCorrespondenceFileStore, BankCorrespondenceHistoryRights>>()
                     .Named(typeof(BankCorrespondenceHistory).GetModuleControllerComponentName(areaName))
                     .LifestyleTransient());

            // File-store controllers are registered only under IIxnedorBaseController, without the
            // IFluentSecurityConfigurator forward, so they are not among the components resolved
            // as security configurators.
            container.Register(Component.For<IIxnedorBaseController>().ImplementedBy<BaseFileStoreController<BankCorrespondenceFileStore, BankCorrespondenceHistory>>()
                     .Named(typeof(BankCorrespondenceFileStore).GetModuleControllerComponentName(areaName))
                     .LifestyleTransient());

            // The report controller takes a long key and is paired with AccAuthBsdReportFileStore,
            // whose controller is registered next, following the same entity/store pairing as bank
            // correspondence.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseBsdReportController<AccAuthBsdReport, AccAuthBsdReport, long,
                                                                                AccAuthBsdReportIndexModel, AccAuthBsdReportsCardModel, AccAuthBsdReportFileStore,
                                                                                AccAuthBsdReportRights>>()
                      .Named(typeof(AccAuthBsdReport).GetModuleControllerComponentName(areaName))
                      .LifestyleTransient());

            // The store controller is named after the store type, not the report type, so its name
            // differs from the report controller registered above.
            container.Register(Component.For<IIxnedorBaseController>().ImplementedBy<BaseFileStoreController<AccAuthBsdReportFileStore, AccAuthBsdReport>>()
                     .Named(typeof(AccAuthBsdReportFileStore).GetModuleControllerComponentName(areaName))
                     .LifestyleTransient());

            // An edit controller keyed by long, with a card model configured by
            // BatchCreationTemplateViewModelConfigurator.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<BatchCreationTemplate, BatchCreationTemplate, long,
                                                                               BatchCreationTemplateIndexModel, ConfiguredCardModel<BatchCreationTemplateViewModelConfigurator>,
                                                                               BatchCreationTemplateRights>>()
                           .Named(typeof(BatchCreationTemplate).GetModuleControllerComponentName(areaName))
                           .LifestyleTransient());


            // Signature groups use a short key and a configured card model, the same shape as the
            // correspondence type controller.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<SignatureGroup, SignatureGroup, short,
                                                                               SignatureGroupIndexModel, ConfiguredCardModel<SignatureGroupVmConfigurator>,
                                                                               SignatureGroupRights>>()
                           .Named(typeof(SignatureGroup).GetModuleControllerComponentName(areaName))
                           .LifestyleTransient());

            // Employee groups differ from signature groups only in their int key type and their
            // own index model, configurator and rights types.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<EmployeeGroup, EmployeeGroup, int,
                                                                               EmployeeGroupIndexModel, ConfiguredCardModel<EmployeeGroupVmConfigurator>,
                                                                               EmployeeGroupRights>>()
                           .Named(typeof(EmployeeGroup).GetModuleControllerComponentName(areaName))
                           .LifestyleTransient());

            // This controller uses a concrete AccountOperationTypeCardModel instead of a
            // ConfiguredCardModel wrapper.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<AccountOperationType,
                                                        AccountOperationType, short,
                                                        AccountOperationTypeIndexModel,
                                                        AccountOperationTypeCardModel,
                                                        AccountOperationTypeRights>>()
                            .Named(typeof(AccountOperationType).GetModuleControllerComponentName(areaName))
                            .LifestyleTransient());


            // Signature types follow the short-keyed, configured-card-model pattern.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<SignatureType,
                                                        SignatureType, short,
                                                        SignatureTypeIndexModel,
                                                        ConfiguredCardModel<SignatureTypeVmConfigurator>,
                                                        SignatureTypeRights>>()
                            .Named(typeof(SignatureType).GetModuleControllerComponentName(areaName))
                            .LifestyleTransient());

            // The first generic argument is DocumentVM, but the name is built from Document, so
            // routing by entity type finds this upload controller under Document.
            container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>()
                                        .ImplementedBy<BaseSingleFileUploadController<DocumentVM, Document, long, DocumentIndexModel,
                                                    ConfiguredCardModel<DocumentViewModelConfigurator>, DocumentRights>>()
                                        .Named(typeof(Document).GetModuleControllerComponentName(areaName))
                                        .LifestyleTransient());

            // The template file store is paired with LetterCategory as its owning type, and like
            // the other stores it is not forwarded as a security configurator.
            container.Register(Component.For<IIxnedorBaseController>().ImplementedBy<BaseFileStoreController<TemplateFileStore, LetterCategory>>()
                       .Named(typeof(TemplateFileStore).GetModuleControllerComponentName(areaName))
                       .LifestyleTransient());

            #endregion Entity Controllers

            #endregion Controllers

            // A singleton lifestyle means one validator provider instance is shared by every
            // resolution for the container's lifetime, unlike the transient controllers above.
            container.Register(Component.For<ICustomValidatorProvider>().ImplementedBy<AccAuthCustomValidatorProvider>()
                  .Named(nameof(AccAuthCustomValidatorProvider))
                  .LifestyleSingleton());
            container.Register(Component.For<IVirtualWidgetProvider>()
                .LifestyleTransient());
        }
    }
}
