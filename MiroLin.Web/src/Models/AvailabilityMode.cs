namespace MiroLin.Web
{
    /// <summary>Bits of UserActionDescriptor.AvailabilityMode matched against the card's availability: 1 new card, View, Edit
    /// (CardActionAvailability's InCreationMode, InReadOnlyMode, InEditMode; UserController's EDIT_AVAILABILITY).</summary>
    public static class UserActionMode
    {
        public const int Edit = 4, View = 2;
    }

    /// <summary>Availability modes of card actions (OR-ed bit sets of UserActionMode plus state bits). Always is every card's mode
    /// (new, Edit, View), not the state bit 8 a card that is not modifiable is given (a public profile, a predefined parameter, a
    /// balancing statement): such a card offers only the actions that name it (Details 12, Clone 14). WhenActive and WhenNotActive are
    /// the state an activable record's card holds (ActionsFactory.GetDefaultActionAvailabilityMode), so that one of Deactivate and
    /// Activate is offered; Other (Save and clone, on insert cards only) is the new card's bit.</summary>
    public static class AvailabilityMode
    {
        public const int Always = 7, WhenClone = UserActionMode.Edit | UserActionMode.View,
            WhenActive = 16, WhenNotActive = 32, CreateUpdateActionsSplitCommonScreen = 64, ForceShowAction = 128, Other = 1;
    }
}
