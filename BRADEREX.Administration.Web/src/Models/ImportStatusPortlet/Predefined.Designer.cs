namespace BRADEREX.Administration.Web.Models.ImportStatusPortlet
{
    using System;
    
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
    using MiroLin.Tech.BL.ExportImport;

    
    // i: FilterId="1", Code="Import today". 
    [FilterApplicability(Id = "1")]
    public class ImportStatusPortletPredefinedFilterImportToday : BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>
    {
        public ImportStatusPortletPredefinedFilterImportToday(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(ImportStatusPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }
            
            // filter "Import today":
            parametersFilter.Code = "Import today";
            
            parametersFilter.Period = PortletPeriod.Today;
        }
    }
    
    // i: FilterId="2", Code="Import Bank". 
    [FilterApplicability(Id = "2")]
    public class ImportStatusPortletPredefinedFilterImportBankToday : BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>
    {
        public ImportStatusPortletPredefinedFilterImportBankToday(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(ImportStatusPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }
            
            // filter "Import Bank":
            parametersFilter.Code = "Import Bank";
            
            parametersFilter.Period = PortletPeriod.Today;
            
            parametersFilter.ImportedEntityPath = "7B97EB76-C720-4C8C-95ED-24D1AB212754";
            
            parametersFilter.DefaultView = DefaultViewType.Specified;
            
            parametersFilter.LayoutId = 2;
        }
    }
    
    // i: FilterId="3", Code="Import GL". 
    [FilterApplicability(Id = "3")]
    public class ImportStatusPortletPredefinedFilterImportGLToday : BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>
    {
        public ImportStatusPortletPredefinedFilterImportGLToday(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(ImportStatusPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }
            
            // filter "Import GL":
            parametersFilter.Code = "Import GL";
            
            parametersFilter.Period = PortletPeriod.Today;
            
            parametersFilter.ImportedEntityPath = "BADE56DB-219F-4A91-B120-9E5550936820";
            
            parametersFilter.DefaultView = DefaultViewType.Specified;
            
            parametersFilter.LayoutId = 3;
        }
    }
    
    // i: FilterId="4", Code="Import CF". 
    [FilterApplicability(Id = "4")]
    public class ImportStatusPortletPredefinedFilterImportCFToday : BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>
    {
        public ImportStatusPortletPredefinedFilterImportCFToday(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(ImportStatusPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }
            
            // filter "Import CF":
            parametersFilter.Code = "Import CF";
            
            parametersFilter.Period = PortletPeriod.Today;
            
            parametersFilter.ImportedEntityPath = "01E43279-9BBA-432D-83E6-5DD2EC56C1B0";
            
            parametersFilter.DefaultView = DefaultViewType.Specified;
            
            parametersFilter.LayoutId = 3;
        }
    }
    
    // i: FilterId="5", Code="Import Bank CASH". 
    [FilterApplicability(Id = "5")]
    public class ImportStatusPortletPredefinedFilterImportBankTodayCash : BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>
    {
        public ImportStatusPortletPredefinedFilterImportBankTodayCash(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(ImportStatusPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }
            
            // filter "Import Bank CASH":
            parametersFilter.Code = "Import Bank CASH";
            
            parametersFilter.Period = PortletPeriod.Today;
            
            parametersFilter.ImportedEntityPath = "7B97EB76-C720-4C8C-95ED-24D1AB212754";
            
            parametersFilter.DefaultView = DefaultViewType.Specified;
            
            parametersFilter.LayoutId = 4;
        }
    }
    
    // i: FilterId="6", Code="Import Bank Rec". 
    [FilterApplicability(Id = "6")]
    public class ImportStatusPortletPredefinedFilterImportBankTodayRec : BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>
    {
        public ImportStatusPortletPredefinedFilterImportBankTodayRec(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(ImportStatusPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }
            
            // filter "Import Bank Rec":
            parametersFilter.Code = "Import Bank Rec";
            
            parametersFilter.Period = PortletPeriod.Today;
            
            parametersFilter.ImportedEntityPath = "7B97EB76-C720-4C8C-95ED-24D1AB212754";
            
            parametersFilter.DefaultView = DefaultViewType.Specified;
            
            parametersFilter.LayoutId = 5;
        }
    }
    
    // i: ViewId="1", Code="For dashboard". 
    [ViewApplicability(Id = "1")]
    public class ImportStatusPortletPredefinedViewForDashboard : BasePredefinedView<IncomingFile, ImportStatusPortletStructure>
    {
        public ImportStatusPortletPredefinedViewForDashboard(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.ForDashboard; }
        }
        
        protected override void FillView(ImportStatusPortletStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            // view "For dashboard":
            parametersView.Code = "For dashboard";
            var fieldIndex = 0;
        
            parametersView.Columns = new System.Collections.Generic.HashSet<EntityUnboundStructureField>()
            {
                EntityUnboundStructureField.Create(fieldIndex, "FolderName"),
                EntityUnboundStructureField.Create(++fieldIndex, "Status"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "UpdatedCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedToRejected"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedCashToRejected"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedRecToRejected"),
            };
        }
    }
    
    // i: ViewId="2", Code="Bank files". 
    [ViewApplicability(Id = "2")]
    public class ImportStatusPortletPredefinedViewBank : BasePredefinedView<IncomingFile, ImportStatusPortletStructure>
    {
        public ImportStatusPortletPredefinedViewBank(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.BankFiles; }
        }
        
        protected override void FillView(ImportStatusPortletStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            // view "Bank files":
            parametersView.Code = "Bank files";
            var fieldIndex = 0;
        
            parametersView.Columns = new System.Collections.Generic.HashSet<EntityUnboundStructureField>()
            {
                EntityUnboundStructureField.Create(fieldIndex, "FolderName"),
                EntityUnboundStructureField.Create(++fieldIndex, "Status"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedBnkEntCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectStCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredStCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectEntCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedCashToRejected"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectStRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredStRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectEntRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedRecToRejected"),
                EntityUnboundStructureField.Create(++fieldIndex, "ModificationDateTime"),
                EntityUnboundStructureField.Create(++fieldIndex, "ErrorMessage"),
            };
        }
    }
    
    // i: ViewId="3", Code="Not Bank files". 
    [ViewApplicability(Id = "3")]
    public class ImportStatusPortletPredefinedViewNotBank : BasePredefinedView<IncomingFile, ImportStatusPortletStructure>
    {
        public ImportStatusPortletPredefinedViewNotBank(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return "Not Bank files"; }
        }
        
        protected override void FillView(ImportStatusPortletStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            // view "Not Bank files":
            parametersView.Code = "Not Bank files";
            var fieldIndex = 0;
        
            parametersView.Columns = new System.Collections.Generic.HashSet<EntityUnboundStructureField>()
            {
                EntityUnboundStructureField.Create(fieldIndex, "FolderName"),
                EntityUnboundStructureField.Create(++fieldIndex, "Status"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "UpdatedCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedToRejected"),
                EntityUnboundStructureField.Create(++fieldIndex, "CreationDateTime"),
                EntityUnboundStructureField.Create(++fieldIndex, "ModificationDateTime"),
                EntityUnboundStructureField.Create(++fieldIndex, "ErrorMessage"),
            };
        }
    }
    
    // i: ViewId="4", Code="Bank files CASH". 
    [ViewApplicability(Id = "4")]
    public class ImportStatusPortletPredefinedViewBankCash : BasePredefinedView<IncomingFile, ImportStatusPortletStructure>
    {
        public ImportStatusPortletPredefinedViewBankCash(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return "Bank files CASH"; }
        }
        
        protected override void FillView(ImportStatusPortletStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            parametersView.Code = "Bank files";
            var fieldIndex = 0;
        
            parametersView.Columns = new System.Collections.Generic.HashSet<EntityUnboundStructureField>()
            {
                EntityUnboundStructureField.Create(fieldIndex, "FolderName"),
                EntityUnboundStructureField.Create(++fieldIndex, "Status"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedBnkEntCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectStCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredStCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectEntCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedCashToRejected"),
            };
        }
    }
    
    // i: ViewId="5", Code="Bank files REC". 
    [ViewApplicability(Id = "5")]
    public class ImportStatusPortletPredefinedViewBankRec : BasePredefinedView<IncomingFile, ImportStatusPortletStructure>
    {
        public ImportStatusPortletPredefinedViewBankRec(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return "Bank files REC"; }
        }
        
        protected override void FillView(ImportStatusPortletStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            parametersView.Code = "Bank files";
            var fieldIndex = 0;
        
            parametersView.Columns = new System.Collections.Generic.HashSet<EntityUnboundStructureField>()
            {
                EntityUnboundStructureField.Create(fieldIndex, "FolderName"),
                EntityUnboundStructureField.Create(++fieldIndex, "Status"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedCount", "Imported Bank Statements"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedBnkEntCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectStRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredStRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectEntRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedRecToRejected"),
            };
        }
    }
    
    // i: ViewId="6", Code="Dashboard Bank Area". 
    [ViewApplicability(Id = "6")]
    public class ImportStatusPortletPredefinedViewForBnkAreaDashboard : BasePredefinedView<IncomingFile, ImportStatusPortletStructure>
    {
        public ImportStatusPortletPredefinedViewForBnkAreaDashboard(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.DashboardBankArea; }
        }
        
        protected override void FillView(ImportStatusPortletStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            // view "Dashboard Bank Area":
            parametersView.Code = "Dashboard Bank Area";
            var fieldIndex = 0;
        
            parametersView.Columns = new System.Collections.Generic.HashSet<EntityUnboundStructureField>()
            {
                EntityUnboundStructureField.Create(fieldIndex, "FolderName"),
                EntityUnboundStructureField.Create(++fieldIndex, "Status"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "ImportedBnkEntCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectStCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredStCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectEntCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedCashCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectStRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "IgnoredStRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "RejectEntRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "PostedRecCount"),
                EntityUnboundStructureField.Create(++fieldIndex, "ModificationDateTime"),
            };
        }
    }
}
