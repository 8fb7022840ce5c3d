/*
 * Context objects are equal when their simple class names match ordinally, so all instances of one
 * class, and same-named classes in other namespaces, count as one context.
 */
namespace MiroLin.BL.ActionContext
{
    public class BaseObjectActionContext
    {
        public string Name => GetType().Name;

        public override bool Equals(object obj)
        {
            var cc = obj as BaseObjectActionContext;
            return cc != null && string.CompareOrdinal(cc.Name, Name) == 0;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
