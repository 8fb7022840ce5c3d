/*
 * Extends the base variation parameters with a read-only mode, the controller that supplies
 * actions (type name, namespace and controller name), extra controller info and a
 * ControllerContext, and gives these values equality, hashing and a text form. Equality and
 * hashing cover every property except ControllerContext, so two instances with the same settings
 * but different contexts compare equal and hash alike. ToString joins the fields with the
 * inherited delimiter.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class ViewModelVariationParameters : BaseViewModelVariationParameters, IEquatable<ViewModelVariationParameters>
    {

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Позволяет явно указать имя типа контроллера, который будет использован для генерации доступных действий над графическими элементами.
        /// Например, MDMController (без указания пространства имен).
        /// </summary>
        public string ActionsControllerTypeName { get; set; }

        /// <summary>
        /// Позволяет явно указать пространство имен типа контроллера, который будет использован для генерации доступных действий над графическими элементами.
        /// Например, MDM.Web.Controllers.
        /// </summary>
        public string ActionsControllerNamespace { get; set; }

        /// <summary>
        /// Позволяет явно указать имя контроллера, который будет использован для генерации доступных действий над графическими элементами.
        /// </summary>
        /// <remarks>Используется при сосоздании представления.</remarks>
        public string ActionsControllerName { get; set; }

        /// <summary>
        /// Дополнительная информация о контроллере
        /// </summary>
        public object AdditionalControllerInfo { get; set; }
        
        /// <summary>
        /// Not part of Equals, GetHashCode or ToString.
        /// </summary>
        public ControllerContext ControllerContext { get; set; }

        public bool Equals(ViewModelVariationParameters other)
        {
            if (other == null)
            {
                return false;
            }

            // The names compare ordinally and case-sensitively, and null differs from an empty
            // name. AdditionalControllerInfo goes through object.Equals, so two
            // BaseAdditionalControllerInfo values match when their titles match ignoring case.
            return base.Equals(other)
                   && string.CompareOrdinal(ActionsControllerTypeName, other.ActionsControllerTypeName) == 0
                   && string.CompareOrdinal(ActionsControllerNamespace, other.ActionsControllerNamespace) == 0
                   && string.CompareOrdinal(ActionsControllerName, other.ActionsControllerName) == 0
                   && Equals(AdditionalControllerInfo, other.AdditionalControllerInfo)
                   && IsReadOnly == other.IsReadOnly;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var vmvArgs = obj as ViewModelVariationParameters;
            // A plain BaseViewModelVariationParameters never equals an instance of this class
            // through this method.
            return vmvArgs != null && Equals(vmvArgs);
        }

        public static bool operator ==(ViewModelVariationParameters vmvParams1, ViewModelVariationParameters vmvParams2)
        {
            if ((object)vmvParams1 != null && (object)vmvParams2 != null)
            {
                return vmvParams1.Equals(vmvParams2);
            }
            return Equals(vmvParams1, vmvParams2);
        }

        public static bool operator !=(ViewModelVariationParameters vmvParams1, ViewModelVariationParameters vmvParams2)
        {
            if ((object)vmvParams1 != null && (object)vmvParams2 != null)
            {
                return !vmvParams1.Equals(vmvParams2);
            }

            return !Equals(vmvParams1, vmvParams2);
        }

        public override int GetHashCode()
        {
            // Null names hash as empty strings, so null and "" share a hash while Equals tells
            // them apart; a null AdditionalControllerInfo hashes as the empty string.
            return Tuple.Create(base.GetHashCode(), 
                                IsReadOnly, 
                                (ActionsControllerTypeName ?? string.Empty).GetHashCode(),
                                (ActionsControllerName ?? string.Empty).GetHashCode(),
                                (ActionsControllerNamespace ?? string.Empty).GetHashCode(),
                                (AdditionalControllerInfo ?? string.Empty).GetHashCode()).GetHashCode();
        }

        public override string ToString()
        {
            // base.ToString calls the virtual GetHashCode, so the first segment is this class's
            // combined hash and not the base one. It is followed by 1 or 0 for IsReadOnly, the
            // three names and the info, with each null written as empty. Example: IsReadOnly true
            // with nothing else set gives the hash followed by "]].[[1]].[[]].[[]].[[]].[[".
            return PooledStringBuilder
                .Get(512)
                .Append(base.ToString())
                .Append(Delimiter)
                .Append(GetIntFromBool(IsReadOnly).ToStringInvariant())
                .Append(Delimiter)
                .Append(ActionsControllerTypeName ?? string.Empty)
                .Append(Delimiter)
                .Append(ActionsControllerName ?? string.Empty)
                .Append(Delimiter)
                .Append(ActionsControllerNamespace ?? string.Empty)
                .Append(Delimiter)
                .Append(AdditionalControllerInfo == null ? string.Empty : AdditionalControllerInfo.ToString())
                .GetStringAndRelease();
        }
    }
}
