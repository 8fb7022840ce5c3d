namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
   /// <summary>
   /// 	List of possible detail field types.
   /// </summary>
   public enum DetailFieldType
   {
      /// <summary>
      /// Kinds of detail field editors; order is positional if values are stored as numbers.
      /// </summary>
      String,
      Boolean,
      Numeric,
      Combobox,
      IBAN,
      BBAN,
      FreeForm,
      Date,
      Lookup,
      KendoCombobox,
      SlidingDate,
      Time
   }
}
