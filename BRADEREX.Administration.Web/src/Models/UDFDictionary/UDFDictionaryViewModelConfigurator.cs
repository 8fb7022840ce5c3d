/*
 * Lays out the edit card for a UDF dictionary entry. All visible fields share one property group
 * and are ordered by a running counter. The type field is a required lookup that shows the type's
 * code and offers only types flagged for dictionaries.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.UDF;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.UDFDictionary
{
    public class UDFDictionaryViewModelConfigurator : ViewModelConfigurator<MiroLin.Tech.BL.UDF.UDFDictionary, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The counter gives the type lookup slot 0, and each pre-increment gives the next
            // field its slot: Value 1, Description 2, Notes 3. A field inserted between them needs
            // its own ++orderNumber to keep the sequence.
            int orderNumber = 0;
            PropertyGroup mainGroup = new PropertyGroup();

            var lookupDisplayDescriptor =
                Define(e => e.Entity.UdfTp)
                    .SetPropertyOrder(orderNumber)
                    .SetLookupDisplayProperty<MiroLin.Tech.BL.UDF.UDFType>(t => t.Code);
            EntityFilterParametersBuilder<MiroLin.Tech.BL.UDF.UDFType, long> lookupFilterParameters =
                new EntityFilterParametersBuilder<MiroLin.Tech.BL.UDF.UDFType, long>();
            // Only UDF types whose ByDictionary equals true are offered; the value is passed as
            // the string "true", not as a bool.
            lookupFilterParameters.Add(entity => entity.ByDictionary, FilterOperator.Equal, "true");
            lookupDisplayDescriptor.SetLookupPropertyFilters(lookupFilterParameters);

            lookupDisplayDescriptor.SetRequired(true);
            lookupDisplayDescriptor.SetGroup(mainGroup);

            Define(e => e.Entity.Value)
                .SetPropertyOrder(++orderNumber)
                .SetGroup(mainGroup);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(++orderNumber)
                .SetGroup(mainGroup);

            Define(e => e.Entity.Notes)
                .SetPropertyOrder(++orderNumber)
                .SetGroup(mainGroup)
                .SetKendoEditor();

            //Скрываем поле Length
            Define(e => e.Entity.Length)
                .SetHiddenInput();
        }

    }
}
