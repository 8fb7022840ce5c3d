/*
 * Sets the order of sort-group properties used to compare Account trees: Groups, then the base
 * properties, then Branch, Contact, Format and Identifiers.
 */
#region using

using MiroLin.Tech.BL.EntityTree;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
	public class AccountTreeComparer : AccountBaseCompanyTreeComparer<Account>
	{
		#region Methods

		protected override void ConfigureMainGrp(EntityTreeSortGroup<Account> mainGrp)
		{
			if (mainGrp == null)
				throw new System.ArgumentNullException(nameof(mainGrp));

			mainGrp.AddProperty(e => e.Groups);
            // Calling the base here puts its properties between Groups and Branch.
            base.ConfigureMainGrp(mainGrp);
			mainGrp.AddProperty(e => e.Branch);
			mainGrp.AddProperty(e => e.Contact);
			mainGrp.AddProperty(e => e.Format);

            mainGrp.AddProperty(e => e.Identifiers);
        }

		#endregion
	}
}
