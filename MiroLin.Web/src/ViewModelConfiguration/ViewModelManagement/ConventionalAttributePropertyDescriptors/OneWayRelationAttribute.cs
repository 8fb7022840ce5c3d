/*
 * Links a lookup property to a dependent element for client-side handling. SetLookupOneWayRelation
 * takes the source value path from the given PropertyPathInfo and builds the source element's id
 * from the property's name. It then adds a OneWayRelationAttribute that also carries the dependent
 * element's id and a script file name. Process stores the attribute under
 * "OneWayRelationAttribute".
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class OneWayRelationAttribute : Attribute, IMetadataAttribute
    {
        public String SourceValuePath
        {
            get;
            set;
        }

        public String DependentPropId
        {
            get;
            set;
        }

        public String SourcePropId
        {
            get;
            set;
        }

        public String JsFileName
        {
            get;
            set;
        }

        /// <summary>
        /// Both ids get a "#" prefix with no blank check, unlike the AvailabilityCondition
        /// selectors. For example, a null dependent id becomes "#".
        /// </summary>
        internal OneWayRelationAttribute(String sourceValuePath, String dependentProperty, String sourceProperty, string jsFileName)
        {
            SourceValuePath = sourceValuePath;
            DependentPropId = "#" + dependentProperty;
            SourcePropId = "#" + sourceProperty;
            JsFileName = jsFileName;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            metadata.AdditionalValues.Add("OneWayRelationAttribute", this);
        }
    }

    public static class OneWayRelationAttributeDescriptor
    {
        public static PropertyMetadataDescriptor SetLookupOneWayRelation(
            this PropertyMetadataDescriptor valueProp,
            PropertyPathInfo sourceIdProperty,
            String dependentPropertyId,
            string jsFileName)
        {
            if (valueProp == null)
            {
                throw new ArgumentNullException("valueProp");
            }
            // Checked before the path is read from sourceIdProperty.
            if (sourceIdProperty is null)
            {
                throw new ArgumentNullException(nameof(sourceIdProperty));
            }
            // For example, a property named "Customer" gives "Entity_Customer_SSL_Id", which the
            // constructor turns into "#Entity_Customer_SSL_Id".
            var SSLEntityName = "Entity_" + valueProp.PropertyName + "_SSL_Id";
            valueProp.AddAttribute(new OneWayRelationAttribute(
                sourceIdProperty.PropertyPath_AsFieldName,
                dependentPropertyId,
                SSLEntityName, jsFileName));
            return valueProp;
        }
    }
}
