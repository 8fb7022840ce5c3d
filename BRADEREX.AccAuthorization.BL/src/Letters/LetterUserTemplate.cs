/*
 * Defines the stored user letter template: a versioned entity holding HTML for the letter header,
 * introduction, per-account detail blocks and footer, plus a page header and footer with their
 * start pages. Around it are the pieces that plug it into the framework: a validator requiring a
 * description, a tree comparer that orders the content properties first, a rights definition bound
 * to its repository, an NHibernate mapping and an entity configuration. The two detail sections
 * are separate LetterTemplateDetail rows that are saved and deleted together with the template.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MappingConvention = MiroLin.BL.MappingConvention;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    /// <summary>
    /// Header, introduction and footer are plain strings on the template row, whereas both detail
    /// sections are references to LetterTemplateDetail entities.
    /// </summary>
    [ClassId("AD71F08D-45B9-4C40-9881-F35C6040AEB8")]
    [EntityCategory(typeof(ManagementCategoryAuth), EntityUsage.AllPossible, false, 19)]
	[LookupEntity(false)]
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("LetterTemplate", typeof(SR))]
    public class LetterUserTemplate : EntityVersioned<int>, IHasPredefined
    {
        /* Наименование шаблона письма */
        public virtual string Description { get; set; }

        /* html-код разметки Шапки письма */
        public virtual string HeaderTemplateContent { get; set; }

        /* html-код разметки Вводного параграфа письма */
        public virtual string GeneralInfoTemplateContent { get; set; }

        /* html-код разметки Основного параграфа письма */
        [Display(Name="DetailTemplateContent", ResourceType = typeof(SR))]
        public virtual LetterTemplateDetail DtTmpl { get; set; }

        /* html-код разметки Повторяющегося (для каждого ключа счета) шаблона */
        [Display(Name="DetailCncTemplateContent", ResourceType = typeof(SR))]
        public virtual LetterTemplateDetail DtCnc { get; set; }

        /* html-код разметки Подвала письма */
        public virtual string FooterTemplateContent { get; set; }

        /* html-код разметки Шапки письма постраничного вывода */
        public virtual string PageHeaderTemplateContent { get; set; }

        /* стартовая страница постраничного вывода для Шапки письма постраничного вывода */
        public virtual int PageHeaderStartPage { get; set; }

        /* html-код разметки Подвала письма постраничного вывода */
        public virtual string PageFooterTemplateContent { get; set; }

        /* стартовая страница постраничного вывода для Подвала письма постраничного вывода */
        public virtual int PageFooterStartPage { get; set; }

        /// <summary>
        /// The model and section types returned here are fixed in this class, but the methods are
        /// virtual, so a derived template can return others. Header, introduction and footer all
        /// bind to LetterGeneralInfo, while the detail section binds to LetterDetailInfo.
        /// </summary>
        public virtual Type GetLetterModelType()
        {
            return typeof(LetterToBankModelByAccounts);
        }

        public virtual Type GetHeaderTemplateType()
        {
            return typeof(LetterGeneralInfo);
        }

        public virtual Type GetGeneralInfoTemplateType()
        {
            return typeof(LetterGeneralInfo);
        }

        public virtual Type GetDetailTemplateType()
        {
            return typeof(LetterDetailInfo);
        }

        public virtual Type GetFooterTemplateType()
        {
            return typeof(LetterGeneralInfo);
        }

        public virtual bool IsPredefined { get; set; }
    }
    

    /// <summary>
    /// Declares no fields of its own, so full-text behaviour comes entirely from the base
    /// container.
    /// </summary>
    public class LetterUserTemplateFTFields : FullTextFieldsContainer<LetterUserTemplate>
    {
	}

    // Валидация объекта
    public class LetterUserTemplateValidator : BaseWithPredefinedValidator<LetterUserTemplate>
    {
        public LetterUserTemplateValidator()
        {
            // Only Description is checked, so every content string may be null or empty.
            Define(x => x.Description).NotNullableAndNotEmpty();
        }
    }

    public class LetterUserTemplateTreeComparer : EntityTreeComparer<LetterUserTemplate>
    {
        /// <summary>
        /// The content properties form one group, placed ahead of all other properties in the order
        /// listed, from header through page footer start page.
        /// </summary>
        protected override void Init()
        {
            var g = new EntityTreeSortGroup<LetterUserTemplate>();
            g.AddProperty(e => e.HeaderTemplateContent);
            g.AddProperty(e => e.GeneralInfoTemplateContent);
            g.AddProperty(e => e.DtTmpl);
            g.AddProperty(e => e.DtCnc);
            g.AddProperty(e => e.FooterTemplateContent);
            g.AddProperty(e => e.PageHeaderTemplateContent);
            g.AddProperty(e => e.PageHeaderStartPage);
            g.AddProperty(e => e.PageFooterTemplateContent);
            g.AddProperty(e => e.PageFooterStartPage);
            AddBeforeOtherGroup(g);
        }
    }

    /// <summary>
    /// Rights to templates are checked through LetterUserTemplateRepository under
    /// LetterTemplateRights. The body is empty because the generic arguments carry the whole
    /// definition.
    /// </summary>
    public class LetterUserTemplateRightDef : RepositoryFunctionalRightDef<LetterUserTemplate, int, LetterUserTemplateRepository, LetterTemplateRights>
    {
    }
	
	//Конфигурация ORM
    public class LetterUserTemplateNhibMap : ClassMapping<LetterUserTemplate>
    {
		public LetterUserTemplateNhibMap()
		{
            MappingConvention.TableName(this, "LTUSRTL");

            // The five HTML string columns are nvarchar(max) so whole markup documents fit.
            // Description and the two int start pages keep the default mapping.
            Property(x => x.HeaderTemplateContent, m => {MappingConvention.SetNVarcharMax(m); });
            Property(x => x.GeneralInfoTemplateContent, m => { MappingConvention.SetNVarcharMax(m); });
            Property(x => x.FooterTemplateContent, m => { MappingConvention.SetNVarcharMax(m); });
            Property(x => x.PageHeaderTemplateContent, m => { MappingConvention.SetNVarcharMax(m); });
            Property(x => x.PageFooterTemplateContent, m => { MappingConvention.SetNVarcharMax(m); });

            // Cascade All plus DeleteOrphans saves, updates and deletes each detail row together
            // with the template that references it, so the template owns its LetterTemplateDetail.
            ManyToOne(x => x.DtTmpl, map => map.Cascade(NHibernate.Mapping.ByCode.Cascade.All.Include(NHibernate.Mapping.ByCode.Cascade.DeleteOrphans)));
            ManyToOne(x => x.DtCnc, map => map.Cascade(NHibernate.Mapping.ByCode.Cascade.All.Include(NHibernate.Mapping.ByCode.Cascade.DeleteOrphans)));
		}
	}

    public class LetterUserTemplateConfiguration : EntityConfiguration<LetterUserTemplate>
	{
		protected override void Initialize()
		{
			// This attribute is the only configuration the entity adds.
			AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
		}
	}
}
