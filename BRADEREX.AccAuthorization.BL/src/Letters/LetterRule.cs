using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using AutoMapper;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using EntityTree = MiroLin.Tech.BL.EntityTree;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using static MiroLin.BL.MappingConvention;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters {
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("LetterRule", typeof(SR))]
    [ClassId("CEA15709-8F0C-4B99-9D8E-10BF5572B040")]
	[EntityCategory(typeof(ManagementCategoryAuth), EntityUsage.AllPossible, order: 22)]
	[LookupEntity(false)]
    public class LetterRule:EntityVersioned<int> {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual bool DescForLetters { get; set; }
        [Display(Name = @"MainCompany", ResourceType = typeof(SR))]
        public virtual Company2Auth Company { get; set; }
        private ISet<Company2Auth> _companies;
        [Display(Name = @"Subsidiaries", ResourceType = typeof(SR))]
        public virtual ISet<Company2Auth> Companies {
            get { return _companies ?? (_companies = new HashSet<Company2Auth>()); }
            set { _companies = value; }
        }
        [Display(Name = @"MainBranch", ResourceType = typeof(SR))]
        public virtual BankBranch Branch { get; set; }
        private ISet<BankBranch> _branches;
        [Display(Name = @"DependantBranches", ResourceType = typeof(SR))]
        public virtual ISet<BankBranch> Branches {
            get { return _branches ?? (_branches = new HashSet<BankBranch>()); }
            set { _branches = value; }
        }
        public virtual SelectionType AccAll { get; set; }
        public virtual bool AccSeparate { get; set; }
        private ISet<Account2Auth> _ruleAccs;
        [Display(Name = @"Accounts", ResourceType = typeof(SR))]
        public virtual ISet<Account2Auth> Accounts {
            get { return _ruleAccs ?? (_ruleAccs = new HashSet<Account2Auth>()); }
            set { _ruleAccs = value; }
        }
		public virtual SelectionType OperAll { get; set; }
		public virtual bool OperSeparate { get; set; }
		private ISet<AccountOperationType> _ruleOpers;
        [Display(Name = @"Operations", ResourceType = typeof(SR))]
        public virtual ISet<AccountOperationType> Operations {
			get { return _ruleOpers ?? (_ruleOpers = new HashSet<AccountOperationType>()); }
			set { _ruleOpers = value; }
		}
        public virtual SelectionType GroupAll { get; set; }
		public virtual bool GroupSeparate { get; set; }
		private ISet<EmployeeGroup> _ruleDlgGroup;
        [Display(Name = @"DelegateeGroups", ResourceType = typeof(SR))]
        public virtual ISet<EmployeeGroup> DelegateeGroups {
			get { return _ruleDlgGroup ?? (_ruleDlgGroup = new HashSet<EmployeeGroup>()); }
			set { _ruleDlgGroup = value; }
		}
        public virtual bool AddCancelledInfo { get; set; }
        public virtual bool DeleteDraftLetters { get; set; }
        public virtual LetterUserTemplate DefaultTemplate { get; set; }
    }
#if !MONO
    public class LetterRuleFTFields : FullTextFieldsContainer<LetterRule> { }
#endif

    public class LetterRuleNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<LetterRule> {
        public LetterRuleNhibMap() {
            MappingConvention.TableName(this, "LTRUL");
            Set<Company2Auth>(x => x.Companies, colmap => colmap.Inverse(false), map => map.ManyToMany());
            Set<BankBranch>(x => x.Branches, colmap => colmap.Inverse(false), map => map.ManyToMany());
            Set<Account2Auth>(x => x.Accounts, colmap => colmap.Inverse(false), map => map.ManyToMany());
            Set<AccountOperationType>(x => x.Operations, colmap => colmap.Inverse(false), map => map.ManyToMany());
            Set<EmployeeGroup>(x => x.DelegateeGroups, colmap => colmap.Inverse(false), map => map.ManyToMany());
        }
    }

    public class LetterRuleValidationDef : ValidationDefEx<LetterRule> {
        public LetterRuleValidationDef() {
			Define(x => x.Code).NotNullableAndNotEmpty();
			DefineUniqueIndex(x => x.Code);
            ValidateInstance.By((lr, validationContext) => {
                bool valid = true;

                if (lr.Company == null && lr.Companies.Count > 0) {
                    valid = false;
                    validationContext.AddInvalid<LetterRule, Company2Auth>(SR.MainCompanyRequired, deleg => deleg.Company);
                }

                if (lr.Branch == null && lr.Branches.Count > 0) {
                    valid = false;
                    validationContext.AddInvalid<LetterRule, BankBranch>(SR.MainBranchRequired, deleg => deleg.Branch);
                }

                if (lr.Branch != null && lr.Branches.Any(x => x.Bank.Id != lr.Branch.Bank.Id)) {
                    valid = false;
                    validationContext.AddInvalid<LetterRule, ISet<BankBranch>>(SR.BranchesFromSameBankRequired, deleg => deleg.Branches);
                }

                if (lr.AccAll == SelectionType.Multiple && lr.Accounts.Count == 0) {
                    valid = false;
                    validationContext.AddInvalid<LetterRule, ISet<Account2Auth>>(SR.AccountsForMultipleRequired, deleg => deleg.Accounts);
                }

                return valid;
            });
        }
    }

	public class LetterRuleTreeComparer : EntityTree.EntityTreeComparer<LetterRule> {
		protected override void Init() {
			var group = new EntityTree.EntityTreeSortGroup<LetterRule>();
			group.AddProperty(e => e.DescForLetters);
			group.AddProperty(e => e.DefaultTemplate);
			group.AddProperty(e => e.AddCancelledInfo);
			group.AddProperty(e => e.DeleteDraftLetters);
			group.AddProperty(e => e.Company);
			group.AddProperty(e => e.Companies);
			group.AddProperty(e => e.Branch);
			group.AddProperty(e => e.Branches);
			group.AddProperty(e => e.AccAll);
			group.AddProperty(e => e.Accounts);
			group.AddProperty(e => e.OperAll);
			group.AddProperty(e => e.Operations);
			group.AddProperty(e => e.GroupAll);
			group.AddProperty(e => e.DelegateeGroups);
			group.AddProperty(e => e.AccSeparate);
			group.AddProperty(e => e.OperSeparate);
			group.AddProperty(e => e.GroupSeparate);
			AddBeforeOtherGroup(group);
		}
    }
}
