namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
   /// <summary>
   /// Types of treeview
   /// </summary>
   public enum TreeViewType
   {
      /// <summary>
      /// Purpose of a tree view, selecting node data and behaviour.
      /// </summary>
      Search,
      SecurityPolicy,
      XEyePolicy
   }
}
