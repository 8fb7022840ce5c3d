/*
 * Holds one detail section of a letter template: template text, a semicolon-separated string of
 * grouping keys, and an optional nested detail, which forms a chain. GroupFields maps each
 * grouping key to a caption followed by AccAuth property paths. DetailGroupingFields turns the
 * stored keys into a flat list of those paths. Copy duplicates the whole chain. The NHibernate
 * mapping stores both texts in unbounded columns and cascades all operations, including orphan
 * deletion, to the nested detail. The validator requires the grouping string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
	[DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [ClassId("0DCCB9F2-BD0D-4C97-B615-76D09242EB98")]
    [EntityCategory(typeof(ManagementCategoryAuth), EntityUsage.AllPossible)]
	public class LetterTemplateDetail : EntityVersioned<int>
	{
	    /// <summary>
	    /// Built per instance on first read. In each array, element 0 is a display caption and the
	    /// remaining elements are AccAuth property paths: plain names, or nested paths taken from
	    /// lambdas such as Signature.Group or Account.Master.Branch.
	    /// </summary>
	    private Dictionary<string, string[]> _groupFields;
        public virtual Dictionary<string, string[]> GroupFields => _groupFields ??
            (_groupFields = new Dictionary<string, string[]>
            {
                {
				    "LimitRange", new string[]
                        {
                    SR.LimitRange,
					"LimitMin",
					"LimitMax"
				    }
                },
				{
				    "Currency", new string[]
					{
					    GeneralSetup.BL.SR.Currency,
						"Currency"
					}
				},
                { "Account", new string[]
					{
					    GeneralSetup.BL.SR.Account,
						"Account"
					}
				},
				{
				    "Signature", new string[]
					{
					    SR.Signature,
						"Signature"
					}
				},
				{
				    "SignatureGroup", new string[]
					{
					    SR.SignatureGroup,
                        BasePropertyHelper.GetPropertyPath<Delegation.AccAuth>(ent => ent.Signature.Group),
					}
				},
				{
				    "OperationType", new string[]
					{
					    SR.OperationType,
						"OperationType"
					}
				},
				{
				    "Delegatee", new string[]
					{
						SR.Delegatee,
						"Delegatee"
					}
				},
                {
				    "EmployeeGroup", new string[]
					{
					    SR.EmployeeGroup,
						"EmpGroup"
					}
				},
                {
				    "Branch", new string[]
					{
                        SR.Branch,
						BasePropertyHelper.GetPropertyPath<Delegation.AccAuth>(ent => ent.Account.Master.Branch),
					}
				},
				{
				    "Company", new string[]
					{
					    SR.Company,
						BasePropertyHelper.GetPropertyPath<Delegation.AccAuth>(ent => ent.Account.Master.AccOwner),
					}
				},
			}
        );

        public virtual IList<string> DetailGroupingFields
        {
            get
            {
                var res = new List<string>();
                // A null or empty grouping string gives an empty list rather than one empty key.
                if (string.IsNullOrEmpty(TemplateContentGrouping))
                    return res;

                // Segments are used exactly as split, with no trimming. Each segment must match a
                // GroupFields key with the same case, otherwise the indexer throws
                // KeyNotFoundException. An empty segment, such as one left by a trailing ';',
                // throws the same way.
                var groupingFields = TemplateContentGrouping.Split(';');

                foreach (var groupingField in groupingFields)
                {
                    // Example: "LimitRange;Currency" yields LimitMin, LimitMax, Currency, because
                    // the caption in slot 0 of each array is skipped.
                    var enumerator = GroupFields[groupingField].GetEnumerator();
                    enumerator.Reset();
                    enumerator.MoveNext(); // Skip nameID
                    while (enumerator.MoveNext())
                    {
                        res.Add(enumerator.Current as string);
                    }
                }
                return res;
            }
        }

        public virtual string TemplateContentGrouping { get; set; }
        public virtual string DetailTemplateContent { get; set; }

        public virtual LetterTemplateDetail Detail { get; set; }

        /// <summary>
        /// Returns null for null input. Otherwise it copies the content and grouping text and calls
        /// itself on Detail, so every level of the chain becomes a new object. Id and version are
        /// left at their defaults.
        /// </summary>
        public static LetterTemplateDetail Copy(LetterTemplateDetail source)
        {
            if (source == null)
                return null;

            return new LetterTemplateDetail
            {
                DetailTemplateContent = source.DetailTemplateContent,
                TemplateContentGrouping = source.TemplateContentGrouping,
                Detail = Copy(source.Detail)
            };
        }
	}

    public class LetterTemplateDetailNhibMap : ClassMapping<LetterTemplateDetail>
    {
        public LetterTemplateDetailNhibMap()
        {
            this.TableName("LTUSRTLD");

            // Both members are computed in memory and have no columns.
            this.NotMapped(x => x.GroupFields);
            this.NotMapped(x => x.DetailGroupingFields);
            this.Property(x => x.DetailTemplateContent, m => m.SetNVarcharMax());
            this.Property(x => x.TemplateContentGrouping, m => m.SetNVarcharMax());

            // Cascade all plus delete-orphans means saving or deleting this row also saves or
            // deletes its nested detail.
            this.ManyToOne(
                x => x.Detail
                , map => map.Cascade(Cascade.All.Include(Cascade.DeleteOrphans))
            );
        }
    }

    public class LetterTemplateDetailValidator : ValidationDef<LetterTemplateDetail>
    {
        public LetterTemplateDetailValidator()
        {
            // Null or empty grouping fails validation, so a valid detail always has at least one
            // key to split.
            Define(x => x.TemplateContentGrouping).NotNullableAndNotEmpty();
        }
    }
}
