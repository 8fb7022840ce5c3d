/*
 * Binds the AuthorizationLine entity to a web view model and supplies the classes that configure
 * it: validation, field editability, an AutoMapper profile, schedule-field exclusions and a
 * configurator. Most of these inherit all their behaviour from generic finance-line bases. Data
 * comes in through Initialize, which runs the shared mapper over the entity. The profile fills
 * ScheduleModel by calling ToScheduleModel, which sorts the entity's schedule by maturity and maps
 * each item. Changes go back through MapToModel, which maps the view model onto Owner. While the
 * line is linked to a transaction, the editability builder locks its currency, amount, validity
 * start and global limits.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.Editability;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.Web.Models.Schedule;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using NHibernate.Validator.Constraints;
namespace RALRENEX.Web.Models.CreditLines
{
    [DisplayEntityName("AuthorizationLine", typeof(BL.SR))]
    public class AuthorizationLineVM : AuthorizationLine, 
        IViewModel<AuthorizationLine>, 
        IFinLineVM<AuthorizationLineDetailVM, AuthorizationLineScheduleModel>,
        ICashFlowsGeneratorVM<AuthorizationLineVM>
    {
        #region IFinLineVM implementation

        /// <summary>
        /// Holds the schedule grid built from the entity's schedule items; the profile below
        /// computes it during mapping.
        /// </summary>
        public AuthorizationLineScheduleModel ScheduleModel { get; set; }

        /// <summary>
        /// The entity that MapToModel writes into; it must be an AuthorizationLine, or the cast
        /// there yields null.
        /// </summary>
        public IEntity Owner { get; set; }
        
        public HashSet<TrnCashFlowVM<AuthorizationLineVM>> TrnCashFlows { get; set; }
        
        public AllOrMultipleSwitch TrnTypesSwitch { get; set; }

        public AllOrMultipleSwitch CompaniesSwitch{ get; set; }
        
        public AllOrMultipleSwitch CounterpartiesSwitch { get; set; }
        
        public AllOrMultipleSwitch AccountsSwitch { get; set; }

        /// <summary>
        /// These four detail sets share one detail type. Together with the four switches above,
        /// GetNotUsedInScheduleProps leaves them out of the schedule.
        /// </summary>
        public HashSet<AuthorizationLineDetailVM> GlobalLimits { get; set; }

        public HashSet<AuthorizationLineDetailVM> CompanyDetails { get; set; }
        
        public HashSet<AuthorizationLineDetailVM> CounterpartyDetails { get; set; }
        
        public HashSet<AuthorizationLineDetailVM> TrnTypeDetails { get; set; }
        
        #endregion

        /// <summary>
        /// Copies the entity's values onto this instance through the shared mapper. The entity is
        /// cast with as, so any type other than AuthorizationLine reaches the mapper as null.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as AuthorizationLine, this);
        }

        /// <summary>
        /// Reverse of Initialize: maps this instance onto Owner, so Owner has to be set to the line
        /// being edited before this is called.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as AuthorizationLine);
        }

        /// <summary>
        /// These three flags start as true on every new instance.
        /// </summary>
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; } = true;
    }

    /// <summary>
    /// Adds no rules of its own; validation of the line and its detail rows comes entirely from the
    /// generic base.
    /// </summary>
    public class AuthorizationLineVMValidator : BaseFinLineVMValidator<AuthorizationLineVM, AuthorizationLineDetailVM>
    {
    }

    public class AuthorizationLineVMEditability : EntityEditabilityBuilder<AuthorizationLineVM>
    {
        /// <summary>
        /// Builds one rule: while IsLinkedToTrn is true, Currency, Amount, ValidityFrom and
        /// GlobalLimits become read-only, and the given message is attached as the explanation.
        /// </summary>
        protected override IEntityEditabilityBuilderInitial<AuthorizationLineVM> Configure()
        {
            return SetRule2BeReadOnly(
                    Term((AuthorizationLineVM l) => l.IsLinkedToTrn)
                )
                .ApplyAlways()
                .ForFields(l => l.Currency, l => l.Amount, l => l.ValidityFrom, l => l.GlobalLimits)
                .WithExplainMessage("This line is used in transaction");
        }
    }
    
    /// <summary>
    /// Maps classes RALRENEX.BL.Setup.AuthorizationLine to RALRENEX.Web.Models.CreditLines.AuthorizationLineVM
    /// </summary>
    public class AuthorizationLineVMProfile : BaseFinLineProfile<AuthorizationLine, AuthorizationLineVM, AuthorizationLineSchedule, AuthorizationLineScheduleModel,AuthorizationLineDetailVM>
    {
        public AuthorizationLineVMProfile()
        {
            // On top of the base entity-to-view-model map, ScheduleModel is computed with
            // ToScheduleModel rather than copied, so it arrives sorted by maturity and already
            // initialized.
            MapEntitytoVM
                .ForMember(dest => dest.ScheduleModel,
                    opts => opts.MapFrom(src => src.ToScheduleModel()));
        }
    }
    
    public class AuthorizationLineConfiguration : FinLineConfiguration<AuthorizationLine, AuthorizationLineVM, AuthorizationLineSchedule>
    {
        /// <summary>
        /// Lists the view-model properties that play no part in the schedule: the eight switches
        /// and detail sets of this line, followed by whatever the base class reports.
        /// </summary>
        public override IReadOnlyCollection<Expression<Func<AuthorizationLineVM, object>>> GetNotUsedInScheduleProps()
        {
            var excludedProps = new List<Expression<Func<AuthorizationLineVM, object>>>
            {
                t => t.TrnTypesSwitch,
                t => t.CompaniesSwitch,
                t => t.CounterpartiesSwitch,
                t => t.AccountsSwitch,
                t => t.GlobalLimits,
                t => t.TrnTypeDetails,
                t => t.CompanyDetails,
                t => t.CounterpartyDetails,
            };
            
            // Base entries go after the local ones, so the array holds eight entries plus the base
            // count.
            excludedProps.AddRange(base.GetNotUsedInScheduleProps());
            
            return excludedProps.ToArray();
        }
    }
    
    public static class TransactionWebExtensions
    {
        /// <summary>
        /// Builds the schedule grid model for an authorization line; a null line throws
        /// ArgumentNullException instead of giving an empty model.
        /// </summary>
        public static AuthorizationLineScheduleModel ToScheduleModel(this AuthorizationLine src)
        {
            if (src == null)
            {
                throw new ArgumentNullException(nameof(src));
            }

            AuthorizationLineScheduleModel result = new AuthorizationLineScheduleModel();
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            // Items are added in ascending MaturityDate order whatever their stored order, so an
            // earlier-maturing item always precedes a later one in Data, and items with equal
            // dates keep their stored order. Each item is converted to FinLineScheduleItem by the
            // global mapper resolved from the container.
            foreach(var scheduleItem in src.Schedule.OrderBy(x=>x.MaturityDate))
            {
                result.Data.Add(mapper.Map<AuthorizationLineSchedule, FinLineScheduleItem>(scheduleItem));
            }
            
            result.Editable = true;
            
            // Init runs last, once Data holds every mapped item and Editable is set.
            result.Init();

            return result;
        }

        /// <summary>
        /// Same steps as the authorization-line version, over CreditLine schedule items and a
        /// CreditLineScheduleModel.
        /// </summary>
        public static CreditLineScheduleModel ToScheduleModel(this CreditLine src)
        {
            if (src == null)
            {
                throw new ArgumentNullException(nameof(src));
            }

            CreditLineScheduleModel result = new CreditLineScheduleModel();
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            foreach(var scheduleItem in src.Schedule.OrderBy(x=>x.MaturityDate))
            {
                result.Data.Add(mapper.Map<CreditLineSchedule, FinLineScheduleItem>(scheduleItem));
            }
            
            result.Editable = true;
            
            result.Init();

            return result;
        }
    }
    
    /// <summary>
    /// Adds nothing to the base; it only fixes the generic arguments for authorization lines.
    /// </summary>
    public class AuthorizationLineViewModelConfigurator : BaseFinLineViewModelConfigurator<AuthorizationLineVM, AuthorizationLine, AuthorizationLineSchedule,AuthorizationLineScheduleModel, AuthorizationLineDetailVM>
    {

    }
}
