/*
 * Maps letters to table LT. The authorisation sets become many-to-many link tables, and
 * attachments and the e-signature document are saved with the letter.
 */
using NHibernate.Mapping.ByCode;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<AccAuthLetter>
    {
        public AccAuthLetterNhibMap()
        {
            MappingConvention.TableName( this, "LT" );

            // Inverse(false) makes the letter side write link rows. Separate link tables keep the
            // two sets apart.
            Set( x => x.Authorisations, colmap => { colmap.Inverse( false ); colmap.Table( "AA_LT_2_ACCAU_AU" ); }, map => map.ManyToMany() );
            Set( x => x.CncAuthorisations, colmap => { colmap.Inverse( false ); colmap.Table( "AA_LT_2_ACCAU_CAU" ); }, map => map.ManyToMany() );
            // DeleteOrphans deletes a file store once it is removed from Files.
            Set( x => x.Files, colmap => { colmap.Cascade( Cascade.Persist | Cascade.DeleteOrphans ); } );
            ManyToOne( x => x.DSignDocument, colmap => { colmap.Cascade( Cascade.Persist ); } );

            // Names the audit table used for the Files collection.
            MappingConvention.ModuleRegisterToAuditEntity<AccAuthLetter>().SetTableInfo( x => x.Files, ti =>
            {
                ti.TableName = "AA_LT_LTFILESTR_A";
            } );
        }
    }
}
