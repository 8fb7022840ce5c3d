/*
 * Bundles an entity with its master entity, its extenders and its user-defined field objects,
 * which can be read and written by code.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL.UDF;

namespace MiroLin.BL
{
    public interface IEntityWithExtenders
    {
        IEntity Entity { get; set; }

        IEntity MasterEntity { get; set; }

        /// <summary>
        /// At most one extender per extender type, since the dictionary key is the Type.
        /// </summary>
        IDictionary<Type, IEntityExtender> Extenders { get; }

        IEntityWithExtenders AddExtender(Type extType, IEntityExtender extender);

        ISet<IEntityUDFBase> UDFs { get; }

        IReadOnlyList<string> GetUDFCodes();

        IEntityUDFBase GetUDFObjectByCode(string code);

        object GetUDFValueByCode(string code);

        void SetUDFByCode(string code, object value);

        bool RemoveUDFObject(IEntityUDFBase udfObj);

        void AddUDFObject(IEntityUDFBase udfObj);

        Type GetUDFsType();
    }
}
