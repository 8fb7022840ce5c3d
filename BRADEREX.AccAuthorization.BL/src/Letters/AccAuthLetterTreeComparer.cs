/*
 * Configures how letters are compared in the entity tree through one sort group of letter
 * properties.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterTreeComparer : EntityTreeComparer<AccAuthLetter>
    {
        protected override void Init()
        {
            // The group receives description and number first, then sender, recipient, creation
            // date and notes, then the status flags and sent date, and the three collections last.
            var group = new EntityTreeSortGroup<AccAuthLetter>();

            group.AddProperty( e => e.Description );
            group.AddProperty( e => e.Number );
            group.AddProperty( e => e.Sender );
            group.AddProperty( e => e.Recipient );
            group.AddProperty( e => e.CreationDate );
            group.AddProperty( e => e.Notes );
            group.AddProperty( e => e.Sent );
            group.AddProperty( e => e.SentDate );
            group.AddProperty( e => e.ConfirmedByBank );
            group.AddProperty( e => e.Inconsistent );
            group.AddProperty( e => e.Archived );
            group.AddProperty( e => e.Authorisations );
            group.AddProperty( e => e.CncAuthorisations );
            // DSignDocument, SentViaDS, LetterPackCode, ByRule, Company and Account are not added
            // to this group.
            group.AddProperty( e => e.Files );

            // The group is registered through AddBeforeOtherGroup rather than as a plain group.
            AddBeforeOtherGroup( group );
        }
    }
}
