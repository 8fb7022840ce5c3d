/*
 * Links a transaction date field and a related date field through CSS classes, so that the related
 * date can carry an availability condition built from the branch, bank and calendar names.
 */
namespace BRADEREX.Cash.Web.Models
{
    using GeneralSetup.BL;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using MiroLin.Web.ViewModelConfiguration;

    public static class RollingStepDateCalculation
    {
        public static void ConfigureAvailabilityConditionDateCalculation<T, TId>(
            this ViewModelConfigurator<T, TId>configurator,
            PropertyMetadataDescriptor trxDate,
            PropertyMetadataDescriptor relatedDate,
            String branch,
            String bank,
            String calendar,
            String trxDateClass = "available-condtion-trx-date")
            where T : class, MiroLin.BL.IEntity<TId>
            where TId : IEquatable<TId>
        {
            trxDate.AddCssClasses($"{trxDateClass} availibility-condtions-relation");
            // The related date finds the transaction date through the selector built from
            // trxDateClass, which by default is .available-condtion-trx-date. It also reaches
            // every field that shares the relation class.
            relatedDate.AddCssClasses("availibility-condtions-relation").SetAvailabilityConditionProperty("." + trxDateClass, ".availibility-condtions-relation", branch, bank, calendar);
        }
    }
}
