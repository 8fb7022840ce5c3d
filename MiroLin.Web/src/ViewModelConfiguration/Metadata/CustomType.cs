namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
   /// <summary>
   ///     Enum of custom types that can be associated with a field(ModelMetadata)
   /// </summary>
   public enum CustomType
   {
      /// <summary>
      /// Custom control kind of a property; None means standard rendering.
      /// </summary>
      None,
      ComboLookup,
      DetailComponent,
      Component,
      Table,
      MultiSelect,
      TreeView,
      SettingsTreeView,
      SingleSelectLookup,
      MultiSelectLookup,
      ListView,
      FileAttachment,
      FileAttachmentSet,
      SingleFileAttachment,
      ParamDictionary,
      ParamValue,
      PropertyPath,
      DependantControl,
      RollingDate,
      SlidingDate,
      GridView
   }
}
