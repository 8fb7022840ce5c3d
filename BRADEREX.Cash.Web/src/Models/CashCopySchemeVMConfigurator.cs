/*
 * Sets how the copy scheme view model's properties appear on its card. Visible properties fall
 * into three groups: general information, copy fields and additional settings. One counter sets
 * their display order, so they appear in the sequence written here. Three copy flags are shown
 * disabled, and the internal properties at the end are set to be skipped.
 */
#region using

using System.Diagnostics.CodeAnalysis;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using Kendo.Mvc.UI;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tech.BL;

#endregion

namespace BRADEREX.Cash.Web.Models
{
    public class CashCopySchemeVmConfigurator : ViewModelConfigurator<CashCopySchemeVM, long>
    {
       protected override void InitializeCustomDisplay()
        {
            // The counter is read and then incremented on each use. Name gets order 0,
            // CopySchemeType 1 and IsDefault 2, and so on through CopySepaInfo at 10. Inserting a
            // property shifts the order of every property defined after it.
            var opt = 0;
            var generalGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.GeneralInformation);

            Define(e => e.Entity.Name)
                .SetPropertyOrder(opt++)
                .SetGroup(generalGroup);
            ;
            Define(e => e.Entity.CopySchemeType)
                .SetPropertyOrder(opt++)
                .SetGroup(generalGroup);
            ;
            Define(e => e.Entity.IsDefault)
                .SetPropertyOrder(opt++)
                .SetGroup(generalGroup);
            ;

			// The copy field group holds the value date, transaction date, voucher number,
			// description, amount and currency, and number flags. Each flag chooses which piece of
			// source data a copy carries over.
			PropertyGroup copyFilterGroup = new PropertyGroup(() => SR.CopyFieldsGroup);
			
			Define(e => e.Entity.CopyValueDate)
                .SetPropertyOrder(opt++)
                .SetDisabled(true)  // OCSL 3111775 : Copy settings at parent scheme enforced to lower levels and not usable
				.SetGroup(copyFilterGroup);

			Define(e => e.Entity.CopyTrnDate)
				.SetPropertyOrder(opt++)
				.SetDisabled(true)  // OCSL 3111775 : Copy settings at parent scheme enforced to lower levels and not usable
				.SetGroup(copyFilterGroup);

			Define(e => e.Entity.CopyVoucherNo)
                .SetPropertyOrder(opt++)
                .SetGroup(copyFilterGroup);

            Define(e => e.Entity.CopyDescription)
                .SetPropertyOrder(opt++)
                .SetGroup(copyFilterGroup);

			Define(e => e.Entity.CopyTrnAmountAndCurrency)
                .SetPropertyOrder(opt++)
                .SetDisabled(true)  // OCSL 3111775 : Copy settings at parent scheme enforced to lower levels and not usable
				.SetGroup(copyFilterGroup);

			Define(e => e.Entity.CopyNumber)
                .SetPropertyOrder(opt++)
                .SetGroup(copyFilterGroup);

			// The additional settings group holds the flags for copying same-named user fields and
			// SEPA information, ordered 9 and 10.
			PropertyGroup copyAdditionalSettings = new PropertyGroup(() => SR.AdditionalSettingsGroup);

			Define(e => e.Entity.CopyUDFsWithSameName)
                .SetPropertyOrder(opt++)
                .SetGroup(copyAdditionalSettings);

            Define(e => e.Entity.CopySepaInfo)
                .SetPropertyOrder(opt++)
                .SetGroup(copyAdditionalSettings);



			// Field matches, source and target class and entity ids, Default, WithExtenders, the
			// validation flag and Owner are all marked to be skipped. None of them get a place in
			// the display order.
			Define(e => e.Entity.FieldMatches)
                .SetToSkip();

            Define(e => e.Entity.SourceClassId)
                .SetToSkip();
            Define(e => e.Entity.SourceEntityId)
                .SetToSkip();
            Define(e => e.Entity.TargetClassId)
                .SetToSkip();
            Define(e => e.Entity.TargetEntityId)
                .SetToSkip();
            Define(e => e.Entity.Default)
                .SetToSkip();
            Define(e => e.Entity.WithExtenders)
                .SetToSkip();
            Define(e => e.Entity.UseVMValidationOnModelBind).SetToSkip();
            Define(e => e.Entity.Owner).SetToSkip();
        }
    }
}
