/*
 * Defines AccountGroup, a group of accounts that holds two member sets, ordinary Account entities
 * and IntercoAccount entities. Each set has a backing field and an evented wrapper. The getter
 * passes both of them by ref to EventedCollectionExtensions, naming the members' Groups collection
 * as the other end of the many-to-many link. The setter replaces the container through
 * SetContainer on the same pair of fields.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.BL.Serialization;
using BRADEREX.GeneralSetup.BL.Modularity;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("AccountGroup", typeof(SR))]
    [ClassId("bcd27d9c-4dce-439d-9358-fbfcb92c4dfd")]
    [LookupEntity(false)]
    [EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, false, 22)]
    public class AccountGroup : GroupBase<Account, Int64>
    {
        /// <summary>
        /// The getter hands over the backing set and its wrapper by ref, so the helper can assign
        /// either of them, and ties the set to each Account's Groups.
        /// </summary>
        public override System.Collections.Generic.ISet<Account> Entities
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelationForPureMN(
                    ref this._entities, ref this._wrapedEntities, this, x => x.Groups
                );
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref this._entities, ref this._wrapedEntities, value, this);
            }
        }

        /// <summary>
        /// This pair plays the same role for IntercoAccount members as the inherited fields do for
        /// Entities, and the two must always be passed together.
        /// </summary>
        private ISet<IntercoAccount> _entitiesInterco;
        private EventedSetWrapper<IntercoAccount> _wrapedEntitiesInterco;

        public virtual System.Collections.Generic.ISet<IntercoAccount> EntitiesInterco
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelationForPureMN(
                    ref this._entitiesInterco, ref this._wrapedEntitiesInterco, this, x => x.Groups
                );
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref this._entitiesInterco, ref this._wrapedEntitiesInterco, value, this);
            }
        }
    }
}
