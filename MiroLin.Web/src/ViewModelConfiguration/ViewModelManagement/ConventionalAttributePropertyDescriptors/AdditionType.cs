namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public enum AdditionType
    {
      /// <summary>
      /// Adds lines from attribute to existent html attributes collection
      /// </summary>
      AddToExisting,

      /// <summary>
      /// Leaves the existing html attributes unchanged.
      /// </summary>
      KeepExisting,

      /// <summary>
      /// Replace existent html attributes collection with a collection found in the attribute
      /// </summary>
      ReplaceExisting,
    }
}
