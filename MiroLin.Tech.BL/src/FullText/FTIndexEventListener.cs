using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiroLin.BL;
using MiroLin.BL.Logging;
using NHibernate.Event;

namespace MiroLin.Tech.BL.FullText
{
    /// <summary>
    /// Told of every insert, update and delete; a change of an entity declared searchable (a FullTextFieldsContainer of its type
    /// exists) is logged; the full-text index (FullTextHelper, kept in the site's memory) takes it at its next rebuild.
    /// </summary>
    public class FTIndexEventListener : IPostUpdateEventListener, IPostInsertEventListener, IPostDeleteEventListener
    {
        private static void Changed(string change, object entity, object id)
        {
            var type = NHibernate.Proxy.NHibernateProxyHelper.GetClassWithoutInitializingProxy(entity);
            if (FullTextHelper.SearchableTypes.Value.Contains(type))
                LogTools.GetLogger(typeof(FTIndexEventListener)).Debug($"Full-text index: {change} {type.Name} {id}");
        }

        public void OnPostUpdate(PostUpdateEvent e) => Changed("update", e.Entity, e.Id);
        public void OnPostInsert(PostInsertEvent e) => Changed("insert", e.Entity, e.Id);
        public void OnPostDelete(PostDeleteEvent e) => Changed("delete", e.Entity, e.Id);
        public Task OnPostUpdateAsync(PostUpdateEvent e, CancellationToken ct) { OnPostUpdate(e); return Task.CompletedTask; }
        public Task OnPostInsertAsync(PostInsertEvent e, CancellationToken ct) { OnPostInsert(e); return Task.CompletedTask; }
        public Task OnPostDeleteAsync(PostDeleteEvent e, CancellationToken ct) { OnPostDelete(e); return Task.CompletedTask; }
    }
}
