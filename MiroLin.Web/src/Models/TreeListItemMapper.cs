/*
 * An AutoMapper profile that registers a TreeListNode-to-TreeListNode map, so one node's mapped
 * properties can be copied onto another.
 */
using AutoMapper;

namespace MiroLin.Web.Models
{
    public class TreeListItemMapper : Profile
    {
        public TreeListItemMapper()
        {
            CreateMap<TreeListNode, TreeListNode>();
        }
    }
}
