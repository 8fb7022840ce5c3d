namespace AlreDor.BL.ODataService.Default
{
    using global::MiroLin.BL;
    using global::MiroLin.Tools;
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.Linq;
    using global::System.Net.Http;
    using global::System.Net.Http.Headers;
    using global::System.Reflection;
    using Microsoft.OData.Client;
    using Microsoft.OData.Edm;
    using Newtonsoft.Json;

    /// <summary>
    /// There are no comments for Default.Container in the schema.
    /// </summary>
    [OriginalName("Container")]
    public partial class Container : DataServiceContext
    {
        private JsonSerializerSettings _serializerSettings;

        public void SaveWithChildren<TEntity>(string entitySet, TEntity entity)
            where TEntity : BaseEntityType
        {
            var json = JsonConvert.SerializeObject(entity, _serializerSettings); 
            using (var handler = new HttpClientHandler { Credentials = Credentials })
            using (HttpClient httpClient = new HttpClient(handler))
            {
                
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Prefer", "odata.include-annotations=\"*\"");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Accept", "application/json;odata.metadata=minimal");
                using (var content = new StringContent(json))
                {
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    using (var response = httpClient.PostAsync(new Uri(this.BaseUri + entitySet), content).Result)
                    {
                        var message = response.Content.ReadAsStringAsync().Result;
                        if (!response.IsSuccessStatusCode)
                        {                            
                            throw new BLException(message);
                        }
                    }
                }
            }
        }

        internal static string ResolveSetName(Type type)
        {
            var fieldInfo = typeof(Container).GetPublicInstanceProperties().Single(e =>
                e.PropertyType.IsGenericType
                && type.Equals(e.PropertyType.GenericTypeArguments[0]))
                .GetCustomAttribute<OriginalNameAttribute>();
            if (fieldInfo == null)
                throw new InvalidOperationException($"OriginalNameAttribute cannot be null for given type \"{type.Name}\" from assembly \"{type.AssemblyQualifiedName}\"");
            return fieldInfo.OriginalName;
        }
        #region Constructors

        /// <summary>
        /// Initialize a new Container object.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public Container(global::System.Uri serviceRoot) : 
                base(serviceRoot, global::Microsoft.OData.Client.ODataProtocolVersion.V4)
        {
            this.ResolveName = new global::System.Func<global::System.Type, string>(this.ResolveNameFromType);
            this.ResolveType = new global::System.Func<string, global::System.Type>(this.ResolveTypeFromName);
            this.OnContextCreated();
            this.Format.LoadServiceModel = GeneratedEdmModel.GetInstance;
            this.Format.UseJson();
        }
        #endregion
        partial void OnContextCreated();

        partial void OnContextCreated()
        {
            _serializerSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Formatting = Formatting.Indented,
                Converters = { new ODataEntitySerializer(this) }
            };
        }

        #region ResolveTypeFromName

        /// <summary>
        /// Since the namespace configured for this service reference
        /// in Visual Studio is different from the one indicated in the
        /// server schema, use type-mappers to map between the two.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        protected global::System.Type ResolveTypeFromName(string typeName)
        {
            global::System.Type resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Reconciliation.BL.Data.CorrespondenceTable", "AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.BL.Validation.CustomValidation.IBAN", "AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Data.Portlets.Reconciliation", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.EntityProjectionSettings", "AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Reconciliation.BL.Reporting.Filters", "AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.EntityApprovalProcess", "AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Data.CashFlowsGeneration", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowsGeneration");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Data.CorrespondenceTable", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.Attachments.Setup", "AlreDor.BL.ODataService.MiroLin.Tech.BL.Attachments.Setup");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.GeneralSetup.BL.Intercompany", "AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Intercompany");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.CopySchemeConfig", "AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Reconciliation.BL.OData.DTO", "AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.OData.DTO");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Reconciliation.BL.Reporting", "AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "RALRENEX.BL.Data.Transactions.Term", "AlreDor.BL.ODataService.RALRENEX.BL.Data.Transactions.Term");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "System.Runtime.InteropServices", "AlreDor.BL.ODataService.System.Runtime.InteropServices");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Reporting.Filters", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Setup.Transaction", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.GeneralSetup.BL.OData.DTO", "AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.BalanceEngine", "AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Data.Transaction", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.GeneralSetup.BL.BankArea", "AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.ExportImport", "AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Reconciliation.BL.Setup", "AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Setup.Accounts", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Reconciliation.BL.Data", "AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.BatchTasks", "AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.Dashboards", "AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "RALRENEX.BL.Setup.Transaction", "AlreDor.BL.ODataService.RALRENEX.BL.Setup.Transaction");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "System.Collections.Generic", "AlreDor.BL.ODataService.System.Collections.Generic");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Setup.Payment", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.RecEngine", "AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.Reporting", "AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Data.Payment", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Intercompany", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.BL.Serialization", "AlreDor.BL.ODataService.MiroLin.BL.Serialization");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.Security", "AlreDor.BL.ODataService.MiroLin.Tech.BL.Security");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.Settings", "AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "System.Linq.Expressions", "AlreDor.BL.ODataService.System.Linq.Expressions");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.BL.SlidingDate", "AlreDor.BL.ODataService.MiroLin.BL.SlidingDate");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "System.Reflection.Emit", "AlreDor.BL.ODataService.System.Reflection.Emit");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.OData.DTO", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Reporting", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.OData", "AlreDor.BL.ODataService.MiroLin.Tech.BL.OData");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL.Users", "AlreDor.BL.ODataService.MiroLin.Tech.BL.Users");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "System.ComponentModel", "AlreDor.BL.ODataService.System.ComponentModel");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Data.CPW", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Filters", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.GeneralSetup.BL", "AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Setup", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "Microsoft.JScript", "AlreDor.BL.ODataService.Microsoft.JScript");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "System.Reflection", "AlreDor.BL.ODataService.System.Reflection");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "BRADEREX.Cash.BL.Data", "AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.Tech.BL", "AlreDor.BL.ODataService.MiroLin.Tech.BL");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "MiroLin.BL", "AlreDor.BL.ODataService.MiroLin.BL");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "Default", "AlreDor.BL.ODataService.Default");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            resolvedType = this.DefaultResolveType(typeName, "System", "AlreDor.BL.ODataService.System");
            if ((resolvedType != null))
            {
                return resolvedType;
            }
            return null;
        }
        #endregion
    }
}
