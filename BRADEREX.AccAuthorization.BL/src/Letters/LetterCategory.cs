/*
 * Holds a versioned letter category keyed by string, with a description, a set of template files,
 * a default flag and four status flags, plus an NHibernate mapping that names its table and turns
 * on read-write caching. Files uses the same raw-set-and-evented-wrapper pair as the template's
 * collections. It reads through ConfigureRelationForMasterDetail and writes through SetContainer,
 * with the category as owner.
 */
#region using directives
using System.Collections.Generic;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Validation;
using MiroLin.BL.EntityConfiguration.Attributes;

#endregion

namespace BRADEREX.AccAuthorization.BL.Letters
    {
    #region LetterCategory 

    /// <summary>
    /// Opis klasy LetterCategory, która reprezentuje kategorie autotematow
    /// </summary>
    [DisplayResource(new[] { typeof(SR) })]
    [ClassId("E583E8B4-B943-41B7-A1A3-BAB005299CB0")]
    [LookupEntityAttribute(false)]
    [EntityCategory(typeof(LetterCategoryAuth), EntityUsage.AllPossible, false, 100)]
    public class LetterCategory : EntityVersioned<string>
        {
        // Only the collection helpers assign these two fields, since both are passed by ref.
        private ISet<TemplateFileStore> _files;
        private EventedSetWrapper<TemplateFileStore> _wrappedFiles;

        /// <summary>
        /// Opis kategorii autotematow
        /// </summary>
        public virtual string Description { get; set; }

        #region Files

        /// <summary>
        /// Kolekcja plikow szablonow.
        /// </summary>
        public virtual ISet<TemplateFileStore> Files
            {
            get
                {
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TemplateFileStore, long, LetterCategory>(ref _files, ref _wrappedFiles, this);
                }
            set
                {
                EventedCollectionExtensions.SetContainer(ref _files, ref _wrappedFiles, value, this);
                }
            }
        #endregion    

        public virtual bool IsDefault { get; set; }

        public virtual bool Draft { get; set; }
        public virtual bool Validated { get; set; }
        public virtual bool Active { get; set; }
        public virtual bool Cancelled { get; set; }

        }
    #endregion

    #region NHibernate mapping

    public class LetterCategoryNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<LetterCategory>
        {
        public LetterCategoryNhibMap()
            {
            this.TableName("LTCTG");
            // Turns on NHibernate's read-write second-level cache for categories, so cached
            // entries are locked and kept in step when a category is updated. The template mapping
            // sets no cache.
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
            }
        }
    #endregion
    }
