using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;

// ReSharper disable once CheckNamespace
namespace RALRENEX.BL.Data.Portlets.Outstanding {
   /// <summary>
   /// EntityUnboundStructure definition.
   /// </summary>
   [DisplayEntityName("OutstandingStructure", typeof(SR))]
   [ClassId("55561EEB-9481-43F1-9200-27B9203950E5")]
   [EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, 11)]
   public class DiOutstandingStructure : EntityUnboundStructure<DiOutstandingRights> {
      /// <summary>
      /// Passed to the base constructor together with STRUCTURE_FOR_TYPE to identify this
      /// structure.
      /// </summary>
      public const string SUFFIX = "OutstandingPortler";
      /// <summary>
      /// The structure describes layouts over payment schedules, the common base of all schedules
      /// mapped in the loader.
      /// </summary>
      public static readonly Type STRUCTURE_FOR_TYPE = typeof(PaymentScheduleBase);

      public DiOutstandingStructure()
         : base(SUFFIX, STRUCTURE_FOR_TYPE) {
      }

   }

   /// <summary>
   /// NHibernate mapping for <see cref="DiOutstandingStructure"/>
   /// </summary>
   public class DiOutstandingStructureNHibMap : EntityUnboundStructureNhibMap<DiOutstandingStructure> {
      /// <summary>
      /// Initializes a new instance of the <see cref="DiOutstandingStructureNHibMap"/> class.
      /// </summary>
      public DiOutstandingStructureNHibMap() {
      }
   }

   /// <summary>
   /// Base mapping for <see cref="DiOutstandingStructure"/>.
   /// </summary>
   public class DiOutstandingStructureMap : EntityUnboundStructureBaseMap<DiOutstandingStructure> {
      /// <summary>
      /// Initializes a new instance of the <see cref="DiOutstandingStructureMap"/> class.
      /// </summary>
      public DiOutstandingStructureMap() {
      }
   }

   /// <summary>
   /// The repository for a <see cref="DiOutstandingStructure"/>.
   /// </summary>
   public class DiOutstandingStructureRepository : EntityUnboundStructureRepositoryBase<DiOutstandingStructure> {
      /// <summary>
      /// Needs no setup of its own; behaviour comes from the generic unbound structure repository.
      /// </summary>
      public DiOutstandingStructureRepository() {
      }
   }

   /// <summary>
   /// The instance of a class collecting all related rights.
   /// </summary>
   public class DiOutstandingStructureRightDef : EntityProjectionSettingsRepositoryViewDef<DiOutstandingStructure, DiOutstandingStructureRepository, DiOutstandingRights> {
      /// <summary>
      /// Initializes a new instance of the <see cref="DiOutstandingStructureRightDef"/> class.
      /// </summary>
      public DiOutstandingStructureRightDef() {
      }
   }

   /// <summary>
   /// Validator for  <see cref="DiOutstandingStructure"/>.
   /// </summary>
   public class DiOutstandingStructureValidator : EntityUnboundStructureValidatorBase<DiOutstandingStructure> {
      /// <summary>
      /// Initializes a new instance of the <see cref="DiOutstandingStructureValidator"/> class.
      /// </summary>
      public DiOutstandingStructureValidator() {
      }
   }
}
