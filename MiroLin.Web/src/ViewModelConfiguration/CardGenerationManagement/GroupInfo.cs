/*
 * Pairs a name string with a single ViewProperty, both freely settable.
 */
namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    internal class GroupInfo
    {
        public string Name { get; set; }
        public ViewProperty Property { get; set; }
    }
}
