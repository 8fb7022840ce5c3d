// Types the synchronizer, the mapping profiles and the generated proxies name but that are not among the sources,
// written from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using AlreDor.BL.BraderexEntitiesProxies;
using AlreDor.BL.IxnedorEntitiesProxies;
using AlreDor.BL.ODataService.Default;
using Microsoft.OData.Client;
using MiroLin.BL;
using MiroLin.Tools;

namespace AlreDor.BL
{
    /// <summary>Version record of one synchronized pair: the IXNEDOR id and row version, the BRADEREX id and Ver.</summary>
    public abstract class SyncEntity<TIxnedorEntityId, TBraderexEntityId> : Entity<long>
    {
        public virtual TIxnedorEntityId IxnedorEntityId { get; set; }
        public virtual byte[] IxnedorEntityVer { get; set; }
        public virtual TBraderexEntityId BraderexEntityId { get; set; }
        public virtual int BraderexEntityVer { get; set; }
    }

    [ClassId("897DD0ED-3403-4E39-9D57-07813291934A")] public class CurrencySync : SyncEntity<string, string> { }
    [ClassId("19A1DCFB-20CE-459D-8A67-8A3A6A258F5C")] public class CountrySync : SyncEntity<string, string> { }
    [ClassId("A64C14A5-0D8E-45BF-BB4A-31DDCAEB43AB")] public class BankSync : SyncEntity<string, int> { }
    [ClassId("16D30728-74C8-4BE7-A22B-83C06B339DDE")] public class IdentifierTypeSync : SyncEntity<string, short> { }
    [ClassId("3998E968-1E16-423F-8014-DE4CD81DBDA4")] public class NetAddressTypeSync : SyncEntity<string, short> { }
    [ClassId("DB44BDD3-54AD-42A8-ADA7-F9FD27136913")] public class PhoneTypeSync : SyncEntity<string, short> { }
    [ClassId("5BB175E3-871B-4304-93D1-5870C62AD68D")] public class BankBranchSync : SyncEntity<string, int> { }
    [ClassId("B30342F0-A49A-4FDC-8C6A-D7F7FBE4ED53")] public class BranchContactSync : SyncEntity<string, long> { }
    [ClassId("48652F1B-BA4C-419F-8691-EAF015D24B40")] public class CompanySync : SyncEntity<string, int> { }
    [ClassId("44237A2C-ABC2-475F-983C-4402E886A501")] public class AccountFormatSync : SyncEntity<int, short> { }
    [ClassId("BFFF8EF0-3A68-422C-B250-56954401827D")] public class AccountSync : SyncEntity<string, long> { }

    /// <summary>One record per synchronization run.</summary>
    [ClassId("EBC3C1D4-8B7B-410A-9DCD-AC6FAA43DD1C")]
    public class SyncLogInfo : Entity<long>
    {
        public virtual DateTime SyncDateTime { get; set; }
    }

    /// <summary>Texts of the synchronization log.</summary>
    public static class SR
    {
        public const string Error = "Error", StackTrace = "Stack trace", FirstLaunch = "first launch";
        public const string SyncStarted = "Synchronization started", SyncCompleted = "Synchronization completed.";
        public static string GettingIXNEDORData(string entity) => $"Getting IXNEDOR data: {entity}.";
        public static string GettingBRADEREXData(string entity) => $"Getting BRADEREX data: {entity}.";
        public static string SynchronizationFor(string entity, object id) => $"Synchronization for {entity} \"{id}\".";
        public static string SynchronizationResults(string entity, int created, int updated) => $"{entity}: {created} created, {updated} updated.";
        public static string UpdatingBRADEREXEntity(string entity, string id) => $"Updating BRADEREX {entity} \"{id}\".";
        public static string CreateBRADEREXEntity(string entity, string id) => $"Creating BRADEREX {entity} \"{id}\".";
        public static string SaveSyncInfo(object id) => $"Saving synchronization info for \"{id}\".";
    }
}

namespace AlreDor.BL.SyncManagement
{
    /// <summary>The text of one run's log, line by line with the time of each line.</summary>
    public class SyncLogging
    {
        private readonly StringBuilder _text = new StringBuilder();
        private bool _closed;

        public void WriteToLog(string message)
        {
            if (!_closed) _text.AppendLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}");
        }

        public void CloseLog() => _closed = true;

        public string GetTextContent() => _text.ToString();
    }
}

namespace AlreDor.BL.Tools
{
    /// <summary>Where and as whom the synchronizer reaches the BRADEREX OData service (appSettings).</summary>
    public static class AppConfigHelper
    {
        public static string ODataServiceUriHost => ConfigurationManager.AppSettings["ODataServiceUriHost"];
        public static string ODataServiceUserCode => ConfigurationManager.AppSettings["ODataServiceUserCode"];
        public static string ODataServiceUserPassword => ConfigurationManager.AppSettings["ODataServiceUserPassword"];
    }

    /// <summary>
    /// Tells whether two BRADEREX entities agree on the members their metadata class marks comparable:
    /// [ComparableProperty] by value, [ComparableMember("X")] by the referenced entity's X, and
    /// [ComparableDetailsCollection] item by item in order.
    /// </summary>
    public static class EntitiesComparer
    {
        public static bool CompareEntities(object x, object y)
        {
            if (x == null || y == null) return x == y;
            var metadata = x.GetType().GetCustomAttributes<MetadataTypeAttribute>(true).FirstOrDefault()?.MetadataClassType;
            if (metadata == null) return Equals(x, y);
            foreach (var m in metadata.GetProperties())
            {
                var p = x.GetType().GetProperty(m.Name);
                var a = p.GetValue(x);
                var b = p.GetValue(y);
                if (m.IsDefined(typeof(ComparablePropertyAttribute)) && !CompareEntities(a, b)) return false;
                var member = m.GetCustomAttribute<ComparableMemberAttribute>()?.MemberName;
                if (member != null && !Equals(Member(a, member), Member(b, member))) return false;
                if (m.IsDefined(typeof(ComparableDetailsCollectionAttribute)))
                {
                    var l = ((IEnumerable)a)?.Cast<object>().ToList() ?? new List<object>();
                    var r = ((IEnumerable)b)?.Cast<object>().ToList() ?? new List<object>();
                    if (l.Count != r.Count || l.Where((item, i) => !CompareEntities(item, r[i])).Any()) return false;
                }
            }
            return true;
        }

        private static object Member(object o, string name) => o?.GetType().GetProperty(name).GetValue(o);
    }
}

namespace AlreDor.BL.BraderexEntitiesProxies
{
    [AttributeUsage(AttributeTargets.Property)] public sealed class ComparablePropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Property)] public sealed class ComparableDetailsCollectionAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ComparableMemberAttribute : Attribute
    {
        public ComparableMemberAttribute(string memberName) { MemberName = memberName; }
        public string MemberName { get; }
    }

    /// <summary>A person's name is compared on the part IXNEDOR supplies, the last name.</summary>
    public class PersonNameMetadata
    {
        [ComparableProperty] public string Last { get; set; }
    }
}

namespace AlreDor.BL.ODataService
{
    /// <summary>Reads and writes one BRADEREX entity set of the OData service.</summary>
    public class ClientRepository<T, TId> : IClientRepository<T, TId> where T : BaseEntityType, IBRMEntity<TId>
    {
        private readonly Container _container;
        private readonly Expression<Func<T, object>> _navProperty;
        private readonly string _set = Container.ResolveSetName(typeof(T));

        /// <param name="navPropertyForPredicate">Navigation property loaded with every query, for predicates that read it.</param>
        public ClientRepository(Container container, Expression<Func<T, object>> navPropertyForPredicate)
        {
            _container = container;
            _navProperty = navPropertyForPredicate;
        }

        public IQueryable<T> Queryable => _navProperty == null ? _container.CreateQuery<T>(_set) : _container.CreateQuery<T>(_set).Expand(_navProperty);

        /// <summary>The entity with that key, or null where the service has none.</summary>
        public T Get(TId id, bool loadRelations = false)
        {
            var query = _container.CreateQuery<T>(_set + "(" + Serializer.GetKeyString(_container, new Dictionary<string, object> { { "Id", id } }) + ")");
            try
            {
                return (loadRelations ? query.Expand("*") : query).AsEnumerable().SingleOrDefault();
            }
            catch (DataServiceQueryException ex) when (ex.Response.StatusCode == 404)
            {
                return null;
            }
        }

        /// <summary>An entity without a version yet is created with its details; a stored one is updated.</summary>
        public void Update(T entity)
        {
            if (entity.Ver == 0)
            {
                _container.SaveWithChildren(_set, entity);
                return;
            }
            _container.AttachTo(_set, entity);
            _container.UpdateObject(entity);
            _container.SaveChanges();
        }
    }
}

namespace AlreDor.BL.IxnedorEntitiesProxies
{
    /// <summary>A type code of IXNEDOR's fixed lists; the lists never change, so their row version is constant.</summary>
    public abstract class IxnedorListItem : IBaseIxnedorEntity
    {
        public string Code { get; set; }
        public byte[] RowVersion { get; } = { 1 };
    }

    public class IdentifierType : IxnedorListItem { }
    public class NetAddressType : IxnedorListItem { }
    public class PhoneType : IxnedorListItem { }
}

namespace AlreDor.BL.Mapping
{
    /// <summary>IXNEDOR's identifier types: the codes the mapping profiles give identifiers.</summary>
    public static class IdentifierTypesProvider
    {
        private static readonly string[] Codes = { "BIC", "Corp.ID code", "DIN" };

        public static IEnumerable<IxnedorEntitiesProxies.IdentifierType> GetIxnedorIdentifierTypes() => Codes.Select(c => new IxnedorEntitiesProxies.IdentifierType { Code = c });

        /// <summary>IXNEDOR names the type of an "other" identifier by its code.</summary>
        public static string GetIxnedorIdentifierTypeCode(string ixnedorIdentifierType) => ixnedorIdentifierType?.Trim();
    }

    public static class NetAddressTypesProvider
    {
        public static IEnumerable<IxnedorEntitiesProxies.NetAddressType> GetIxnedorNetAddressTypes() => new[] { "EMAIL", "WWW" }.Select(c => new IxnedorEntitiesProxies.NetAddressType { Code = c });
    }

    public static class PhoneTypesProvider
    {
        public static IEnumerable<IxnedorEntitiesProxies.PhoneType> GetIxnedorPhoneTypes() => new[] { "WORK", "FAX" }.Select(c => new IxnedorEntitiesProxies.PhoneType { Code = c });
    }
}

namespace AlreDor.BL.Mapping
{
    /// <summary>IXNEDOR's fixed list items become the BRADEREX types of the same code, described by their code.</summary>
    public class IxnedorListItemsAutoMapperProfile : AutoMapper.Profile
    {
        public IxnedorListItemsAutoMapperProfile()
        {
            CreateMap<IxnedorEntitiesProxies.IdentifierType, ODataService.BRADEREX.GeneralSetup.BL.IdentifierType>().AddStandardMappingOptions<IxnedorEntitiesProxies.IdentifierType, ODataService.BRADEREX.GeneralSetup.BL.IdentifierType, short>()
                .ForMember(d => d.Id, o => o.Ignore()).ForMember(d => d.Description, o => o.MapFrom(s => s.Code)).ForMember(d => d.Mask, o => o.Ignore()).ForMember(d => d.MaxLength, o => o.Ignore());
            CreateMap<IxnedorEntitiesProxies.NetAddressType, ODataService.BRADEREX.GeneralSetup.BL.NetAddressType>().AddStandardMappingOptions<IxnedorEntitiesProxies.NetAddressType, ODataService.BRADEREX.GeneralSetup.BL.NetAddressType, short>()
                .ForMember(d => d.Id, o => o.Ignore()).ForMember(d => d.Description, o => o.MapFrom(s => s.Code)).ForMember(d => d.Mask, o => o.Ignore());
            CreateMap<IxnedorEntitiesProxies.PhoneType, ODataService.BRADEREX.GeneralSetup.BL.PhoneType>().AddStandardMappingOptions<IxnedorEntitiesProxies.PhoneType, ODataService.BRADEREX.GeneralSetup.BL.PhoneType, short>()
                .ForMember(d => d.Id, o => o.Ignore()).ForMember(d => d.Description, o => o.MapFrom(s => s.Code));
        }
    }
}
