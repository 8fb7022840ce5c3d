using System;
using MiroLin.OData.Edm;

namespace MiroLin.OData.Extensions
{
    public static class TypeODataExtensions
    {
        /// <summary>
        /// The entity set name the model gives the type (see <see cref="EdmModelBuilder.GetConventionEntitySetName"/>).
        /// </summary>
        public static string GetConventionEntitySetName(this Type type) => EdmModelBuilder.GetConventionEntitySetName(type);
    }
}
