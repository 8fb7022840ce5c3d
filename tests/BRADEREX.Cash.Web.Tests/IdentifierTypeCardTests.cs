/*
 * Stores an identifier type together with its payment extender, then binds an edit form that names
 * only the identifier type's own fields through the binder MVC has registered for
 * EntityWithExtenders, saves the bound card, and checks that the description changed while the
 * extender's code stayed. Setup, post and check each run in their own container scope with the
 * functional right check turned off, so the binding and the read-back do not reuse objects loaded
 * by an earlier step.
 */
using System;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.IdentifierType;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>An identifier type's edit card (it draws no Cash field) posted as drawn keeps the identifier type's Cash part: the card is
        /// bound onto the stored identifier type, whose extender the post does not name.</summary>
        [TestMethod]
        public void IdentifierTypeCard_PostedAsDrawn_KeepsItsCashPart()
        {
            // The tick digits from index 10 onward make the codes below differ from run to run.
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            // The first three hex characters of a new GUID become the extender's code, the value
            // the final assert expects to survive the post.
            var dts = Guid.NewGuid().ToString("N").Substring(0, 3);
            // The form below reads type.Id and type.Ver from this same instance once the save has
            // run.
            var type = new IdentifierType { Code = "I" + tag, Description = "Before", MaxLength = 10 };
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The new profile's id is handed to SignedIn for the post in the next scope.
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + tag, Type = UserProfileType.Personal }).Id;
                // One update stores the type and its IdentifierType2Payment extender, whose Master
                // is the same type instance.
                IocContainer.Get<IRepository<IdentifierType, short>>().Update(new EntityWithExtenders<IdentifierType, short> { Entity = type }.AddExtender(new IdentifierType2Payment { Master = type, DtsIdentifierCode = dts }));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The form carries id, version, code, the new description "After" and MaxLength,
                // and no extender field; that gap is the case under test.
                var controller = SignedIn(new BaseEditController<IdentifierType, IdentifierType, short, IdentifierTypeIndexModel, ConfiguredCardModel<IdentifierTypeViewModelConfigurator>, IdentifierTypeRights>(
                        new Lazy<IBaseEditControllerHelper<IdentifierType, IdentifierType, short>>(() => IocContainer.Get<IBaseEditControllerHelper<IdentifierType, IdentifierType, short>>())),
                    "IdentifierType", profileId, new System.Collections.Specialized.NameValueCollection { { "id", type.Id.ToString() }, { "Entity.Id", type.Id.ToString() }, { "Entity.Ver", type.Ver.ToString() },
                        { "Entity.Code", type.Code }, { "Entity.Description", "After" }, { "Entity.MaxLength", "10" } });
                var cardType = typeof(EntityWithExtenders<IdentifierType, short>);
                // FallbackToEmptyPrefix lets the "Entity.*" keys bind even though ModelName is
                // "entityWithExtenders".
                var card = (EntityWithExtenders<IdentifierType, short>)ModelBinders.Binders.GetBinder(cardType).BindModel(controller.ControllerContext, new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, cardType),
                    ModelName = "entityWithExtenders", FallbackToEmptyPrefix = true, ModelState = controller.ModelState, ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } });
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                IocContainer.Get<IRepository<IdentifierType, short>>().Update(card); // as the card's save
            }
            // With ?., a missing extender yields null and fails the comparison with dts instead of
            // throwing.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(("After", dts), (IocContainer.Get<IRepository<IdentifierType, short>>().Get(type.Id).Description, IocContainer.Get<IRepository<IdentifierType2Payment, short>>().Get(type.Id)?.DtsIdentifierCode));
        }
    }
}
