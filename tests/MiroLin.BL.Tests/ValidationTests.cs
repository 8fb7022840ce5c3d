/*
 * Checks the business-layer validation rules on small entity types declared here: the rule set of
 * ValidatedDeal, the rule that stops a predefined record from being deleted, an editability rule
 * on LockableDeal, and the IBAN checksum and BBAN checks. The class initializer sets a thread
 * lifestyle, limits the inspected assemblies to those whose names contain MiroLin.BL and builds
 * the container. It must run before any test resolves a validation manager or an editability
 * builder. Deal builds a deal that passes every rule, so each test changes only the values it
 * wants to fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Registration;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.BL.Validation.CustomValidation.UserValidation;
using MiroLin.BL.Validation.Editability;

namespace MiroLin.BL.Tests
{
	public class ValidatedDeal : Entity<long>
	{
		public virtual string Code { get; set; }
		public virtual decimal Amount { get; set; }
		public virtual DateTime StartDate { get; set; }
		public virtual DateTime EndDate { get; set; }
		public virtual string Note { get; set; }
	}

	public class ValidatedDealDef : ValidationDefEx<ValidatedDeal>
	{
		public ValidatedDealDef()
		{
			// Code fails when it is null or empty; the first test breaks it with an empty string.
			Define(x => x.Code).NotNullableAndNotEmpty();
			// Amount must be strictly above zero, so the default 10 passes, while -5 fails and 0
			// would fail too.
			DefineComparison(x => x.Amount).Compare(Relation.GreaterThan, 0m);
			// EndDate may equal StartDate but may not come before it; Deal(days: -1) puts the end
			// one day before the start.
			DefineRelation(x => x.EndDate, Relation.GreaterOrEqualTo, x => x.StartDate);
			// The Strict tag lets a tag-filtered validation pick out this rule alone; Deal sets
			// Note to "n" so the rule holds by default.
			Define(x => x.Note).NotNullable().WithTags("Strict");
		}
	}

	public class PredefinedDeal : Entity<long>, IHasPredefined
	{
		public virtual bool IsPredefined { get; set; }
	}

	/// <summary>
	/// All rules come from the base class; the delete test shows it refuses deleting a record whose
	/// IsPredefined is true.
	/// </summary>
	public class PredefinedDealDef : BaseWithPredefinedValidator<PredefinedDeal>
	{
	}

	public class LockableDeal : Entity<long>
	{
		public virtual bool Locked { get; set; }
		public virtual decimal Amount { get; set; }
	}

	public class LockableDealEditability : EntityEditabilityBuilder<LockableDeal>
	{
		/// <summary>
		/// Amount becomes read-only whenever Locked is true, with "locked" as the explanation; the
		/// editability test checks this on entities that were never saved.
		/// </summary>
		protected override IEntityEditabilityBuilderInitial<LockableDeal> Configure()
			=> SetRule2BeReadOnly(d => d.Locked).ApplyAlways().ForFields(d => d.Amount).WithExplainMessage("locked");
	}

	/// <summary>Stands for the Tech.BL executor of user-defined validators: no user validators are set up.</summary>
	public class NoUserValidatorsInstaller : IWindsorInstaller, IUserValidatorExcecutor
	{
		/// <summary>
		/// Registers this same instance as the executor, so validation finds one and gets no
		/// user-defined results from it.
		/// </summary>
		public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
			=> container.Register(Component.For<IUserValidatorExcecutor>().Instance(this));
		/// <summary>
		/// Returns an empty sequence for every entity and type, so only the rules defined in code
		/// produce results.
		/// </summary>
		public IEnumerable<UserValidationResult> Validate(object ent, UserValidationType type) => Enumerable.Empty<UserValidationResult>();
	}

	[TestClass]
	public class ValidationTests
	{
		[ClassInitialize]
		public static void Init(TestContext _)
		{
			// The lifestyle configurer is set first, then the assembly filter, and only then is
			// the container built from them.
			LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
			Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL");
			Model.InitializeContainer();
		}

		/// <summary>
		/// The defaults give a valid deal: a non-empty code, a positive amount, an end one day
		/// after the start and a non-null note. For example, days = -1 moves EndDate to the day
		/// before StartDate.
		/// </summary>
		private static ValidatedDeal Deal(string code = "D1", decimal amount = 10, int days = 1)
			=> new ValidatedDeal { Code = code, Amount = amount, StartDate = new DateTime(2024, 1, 1), EndDate = new DateTime(2024, 1, 1).AddDays(days), Note = "n" };

		[TestMethod]
		public void EntityValidationReportsFailingRules()
		{
			// Two rules fail at once, so both properties are reported and no other; AreEquivalent
			// ignores their order.
			var results = Deal(code: "", amount: -5).ValidationResults();

			CollectionAssert.AreEquivalent(new[] { "Code", "Amount" }, results.Select(r => r.PropertyName).ToArray());
			Assert.IsTrue(Deal().IsValid());
		}

		[TestMethod]
		public void RelationRuleRejectsEndBeforeStart()
		{
			// Single also asserts that the relation rule is the only one that fails.
			Assert.AreEqual("EndDate", Deal(days: -1).ValidationResults().Single().PropertyName);
		}

		[TestMethod]
		public void ValidationManagerWithExclusiveTagsRunsOnlyTaggedRules()
		{
			var deal = Deal(code: "");
			deal.Note = null;

			// With the Strict tag and the flag true, only tagged rules run, so the empty Code is
			// not reported although it breaks its own rule.
			var results = EntityValidationManagerHelper.GetEntityValidationManager(typeof(ValidatedDeal)).Validate(deal, new object[] { "Strict" }, true);

			Assert.AreEqual("Note", results.Single().PropertyName);
		}

		[TestMethod]
		public void EditabilityOfUnsavedEntitiesFollowsEachOnesValues()
		{
			// Both entities are unsaved, so the answer depends only on each one's Locked value.
			Assert.IsTrue(BaseEntityEditabilityBuilder.IsFieldReadOnly(new LockableDeal { Locked = true }, "Amount", out _));
			Assert.IsFalse(BaseEntityEditabilityBuilder.IsFieldReadOnly(new LockableDeal(), "Amount", out _));
		}

		[TestMethod]
		public void IbanValidatorAcceptsValidAccounts()
		{
			// The IBAN is passed with spaces between its groups.
			Assert.IsTrue(IBANValidator.IsIbanChecksumValid("BE68 5390 0754 7034"));
			// Each call gives the BBAN, a format code, a per-position pattern and the country
			// code; each pattern is as long as its BBAN (12 and 21 characters).
			Assert.IsTrue(IBANValidator.IsValidBBAN("539007543697", "F12", "bbbcccccccxx", "BE", true, out _));
			Assert.IsTrue(IBANValidator.IsValidBBAN("000201231234567890154", "F21", "bbbbsssscccccccccccxx", "PT", true, out _));
		}

		[TestMethod]
		public void PredefinedRecordCannotBeDeleted()
		{
			var manager = EntityValidationManagerHelper.GetEntityValidationManager(typeof(PredefinedDeal));

			// Only the delete scope is validated: a predefined record gives exactly one result and
			// an ordinary one gives none.
			Assert.AreEqual(1, manager.Validate(new PredefinedDeal { IsPredefined = true }, ValidationScopeBoxed.DeleteArr, true).Count);
			Assert.AreEqual(0, manager.Validate(new PredefinedDeal(), ValidationScopeBoxed.DeleteArr, true).Count);
		}
	}
}
