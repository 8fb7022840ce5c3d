using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace MiroLin.Tools
{
    /// <summary>
    /// Для типов помечает что он покрывает enum, где каждый его экземпляр соотносится со значением enum
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class TypeAsEnumAttribute : Attribute
    {
    }
}
