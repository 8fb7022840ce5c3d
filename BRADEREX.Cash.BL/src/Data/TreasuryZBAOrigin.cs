/*
 * Groups treasury and ZBA origins into one origin container, with display texts taken from this
 * module's resources.
 */
using System.Collections.Generic;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof (SR))]
    public class TreasuryZBAOrigin : BaseOriginContainer
    {
        /// <summary>
        /// Only treasury and ZBA origins belong to this group.
        /// </summary>
        protected override ISet<IOriginInstance> InitOriginInstances()
        {
            // The base set is not used here; a new set of the two origins is built on each call.
            return new HashSet<IOriginInstance>
                {
                    new TreasuryOrigin(), new ZBAOrigin()
                };
        }

        public TreasuryZBAOrigin () : base()
        {
        }

        public TreasuryZBAOrigin(byte id) : base(id)
        {
        }

        public TreasuryZBAOrigin(IOriginInstance origin) : base(origin)
        {
        }
    }
}
