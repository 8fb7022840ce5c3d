/*
 * Maps IntercoAccount with NHibernate mapping-by-code as a joined subclass in table ACC_INT,
 * joined on ACC_ID.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{
    /// <exclude/>
    public class IntercoAccountNhibMap : JoinedSubclassMapping<IntercoAccount>
    {
        public IntercoAccountNhibMap()
        {
            this.TableName("ACC_INT");
            this.TablePKColName("ACC_ID");

            Key(m => m.Column("ACC_ID"));
            // Inverse(true) leaves the many-to-many association to be written from the
            // AccountGroup side.
            Set(x => x.Groups,colmap => colmap.Inverse(true), map => { map.ManyToMany(); });
        }
    }
}
