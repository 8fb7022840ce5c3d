namespace MiroLin.Web
{
    /// <summary>Bits of UserActionDescriptor.AvailabilityMode matched against the card's availability: 1 new card, Edit, View; 15 = all.</summary>
    public static class UserActionMode
    {
        public const int Edit = 2, View = 4;
    }

    /// <summary>Availability modes of card actions (OR-ed bit sets of UserActionMode plus state bits).</summary>
    public static class AvailabilityMode
    {
        public const int Always = 15, WhenClone = UserActionMode.Edit | UserActionMode.View,
            WhenActive = WhenClone | 16, WhenNotActive = WhenClone | 32, CreateUpdateActionsSplitCommonScreen = 64, ForceShowAction = 128, Other = 256;
    }
}
