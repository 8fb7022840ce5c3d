namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
   /// <summary>
   /// Horizontal placement of a card element; values are positional, so reordering changes stored
   /// ordinals.
   /// </summary>
   public enum HorizontalAlignment
   {
     Left,   //Alignment to the left
     Center,  //Alignment to the center
     Right  //Alignment to the right
   }
}
