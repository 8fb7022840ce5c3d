/*
 * Links a dependent property to a main property through a shared CSS class. SetCustomRelation
 * builds the class name "depends-for-" plus relationClass and adds it to the main property's CSS
 * classes. It then sets the dependent property's data type and attaches a CustomRelationAttribute,
 * and Process stores that attribute under "CustomRelationAttribute".
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class CustomRelationAttribute : Attribute, IMetadataAttribute
    {
        public string RelationClass { get; set; }

        internal CustomRelationAttribute(String relationClass)
        {
            // A leading dot turns the class name into a class selector. For example, with
            // relationClass "x", SetCustomRelation passes "depends-for-x" and this stores
            // ".depends-for-x".
            RelationClass = "." + relationClass;
        }


        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            metadata.AdditionalValues.Add("CustomRelationAttribute", this);
        }
    }

    public static class CustomRelationAttributeDescriptor
    {
        public static PropertyMetadataDescriptor SetCustomRelation(this PropertyMetadataDescriptor dependedProp,
            PropertyMetadataDescriptor mainProp,
            String relationClass,
            String customDataType)
        {
            if(dependedProp == null)
            {
                throw new ArgumentNullException(nameof(dependedProp));
            }
            var depend = "depends-for-" + relationClass;
            // The main property gets the bare class name, and the dependent attribute gets the
            // dotted selector that matches it.
            mainProp.AddCssClasses(depend);
            dependedProp.SetDataType(customDataType)
                .AddAttribute(new CustomRelationAttribute(depend));
            return dependedProp;
        }
    }
}
