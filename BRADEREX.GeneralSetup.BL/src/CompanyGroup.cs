/*
 * A group of companies keyed by int. It is listed in the company data category at position 11 and
 * is not offered as a lookup entity.
 */
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("CompanyGroup", typeof(SR))]
	[ClassId("713e48db-a056-4d96-9c6d-b14747057388")]
	[LookupEntity(false)]
	[EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, false, 11)]
	public class CompanyGroup : GroupBase<Company, int>
	{
		public override ISet<Company> Entities
		{
			get
			{
				// The getter configures the backing set as a pure many-to-many relation and names
				// each company's Groups as the inverse side. The setter replaces the backing set
				// through SetContainer with this group as owner.
				return EventedCollectionExtensions.ConfigureRelationForPureMN(ref _entities, ref _wrapedEntities, this, x => x.Groups);
			}
			set
			{
				EventedCollectionExtensions.SetContainer(ref _entities, ref _wrapedEntities, value, this);
			}
		}
	}
}
