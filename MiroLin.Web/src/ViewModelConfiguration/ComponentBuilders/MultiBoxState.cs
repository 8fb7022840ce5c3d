namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
   /// <summary>
   /// Possible multi box states
   /// </summary>
   public enum MultiBoxState
   {
      /// <summary>
      /// Unknown is the mixed state of a parent whose children differ.
      /// </summary>
      Checked,
      Unchecked,
      Unknown
   }
}
