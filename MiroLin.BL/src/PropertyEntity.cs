/*
 * Holds one property's id, name, old and current values and its dirty state.
 */
namespace MiroLin.BL
{
    public class PropertyEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public object OldValue { get; set; }
        public object CurrentValue { get; set; }
        public DirtyState DirtyState { get; set; }
    }
}
