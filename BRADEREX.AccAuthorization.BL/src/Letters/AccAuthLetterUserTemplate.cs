/*
 * Holds a versioned letter template keyed by int, with a code, a description, a category and two
 * child sets (parameters and fields), plus its NHibernate table mapping, validation rules and
 * functional-rights definition. Each collection keeps a raw set and an evented wrapper side by
 * side. Reads go through ConfigureRelationForMasterDetail and writes through SetContainer, and
 * both get the two backing fields by ref together with the owning template.
 */
#region using directives

using System.Collections.Generic;
using AutoMapper;
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Extensions;
using MiroLin.BL.Localization;
using MiroLin.BL.Modularity;
using MiroLin.BL.Validation;
using NHibernate.Linq;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using System.ComponentModel.DataAnnotations;

#endregion

namespace BRADEREX.AccAuthorization.BL.Letters
    {
    #region AccAuthLetterUserTemplate

    /// <summary>
    /// Opis tabeli AccAuthLetterUserTemplate
    /// </summary>
    [DisplayResource(new[] { typeof(SR) })]
    [ClassId("851907FA-2A1C-49AA-BC96-F05880261B9D")]
    [EntityCategory(typeof(ManagementCategoryAuth), EntityUsage.AllPossible, false, 19)]
    public class AccAuthLetterUserTemplate : EntityVersioned<int>
        {
        // Raw set and its evented wrapper form a pair that only the EventedCollectionExtensions
        // helpers assign, since they get both by ref.
        private ISet<LetterParameter> _params;
        private EventedSetWrapper<LetterParameter> _wrappedParams;
        private ISet<LetterField> _fields;
        private EventedSetWrapper<LetterField> _wrappedFields;

        public virtual string Code { get; set; }
        
        public virtual string Description { get; set; }

        public virtual LetterCategory Category { get; set; }

        #region Params

        /// <summary>
        /// Kolekcja parametrów.
        /// </summary>
        public virtual ISet<LetterParameter> Params
            {
            get
                {
                // The by-ref fields let the helper assign them on first read, with this passed as
                // the master.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<LetterParameter, int, AccAuthLetterUserTemplate>(ref _params, ref _wrappedParams, this);
                }
            set
                {
                // The incoming set, both backing fields and the owner all go to SetContainer, so
                // the raw and wrapped sets are replaced in one call.
                EventedCollectionExtensions.SetContainer(ref _params, ref _wrappedParams, value, this);
                }
            }
        #endregion    

        #region Fields

        /// <summary>
        /// Kolekcja pol listu.
        /// </summary>
        public virtual ISet<LetterField> Fields
            {
            get
                {
                // Same pattern as Params, with LetterField as the detail type.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<LetterField, int, AccAuthLetterUserTemplate>(ref _fields, ref _wrappedFields, this);
                }
            set
                {
                EventedCollectionExtensions.SetContainer(ref _fields, ref _wrappedFields, value, this);
                }
            }
        #endregion    
        }
    #endregion

    #region NHibernate mapping

    public class AccAuthLetterUserTemplateNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<AccAuthLetterUserTemplate>
        {
        public AccAuthLetterUserTemplateNhibMap()
            {
            this.TableName("AALTUSRTL");
            }
        }
    #endregion

    #region Validation

    public class AccAuthLetterUserTemplateValidator : ValidationDefEx<AccAuthLetterUserTemplate>
        {
        public AccAuthLetterUserTemplateValidator()
            {
            // Code only has to be non-null, while Description must also be non-empty, so an empty
            // Code passes and an empty Description fails.
            Define(x => x.Code).NotNullable();
            Define(x => x.Category).NotNullable();
            Define(x => x.Description).NotNullableAndNotEmpty();
            // Params must exist but may be empty, whereas Fields must hold at least one entry, so
            // a template with no fields is rejected.
            Define<LetterParameter>(x=> x.Params).NotNullable();
            Define<LetterField>(x => x.Fields).NotNullableAndNotEmpty();
            }
        }
    #endregion

    #region Rights
    /// <summary>
    /// Definicja uprawnień funkcjonalnych dla AccAuthLetterUserTemplate
    /// (funkcjonalnych)
    /// </summary>
    public class AccAuthLetterUserTemplateRightDef : RepositoryFunctionalRightDef<AccAuthLetterUserTemplate, int, IRepositoryExtended<AccAuthLetterUserTemplate, int>, LetterTemplateRights>
        {
        }
        #endregion
    }
