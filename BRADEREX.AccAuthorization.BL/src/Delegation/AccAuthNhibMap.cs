/*
 * Maps AccAuth to the ACCAU table with NHibernate and stores its Delegators set as a many-to-many
 * association.
 */
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.AccAuthorization.BL.Setup;
using System.Linq.Expressions;
using NH = NHibernate.Mapping.ByCode;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;

namespace BRADEREX.AccAuthorization.BL.Delegation
{ 
    public class AccAuthNhibMap : ClassMapping<AccAuth> 
    { 
        public AccAuthNhibMap() 
        { 
			this.TableName("ACCAU");
            this.Set<Employee2Auth>(x => x.Delegators, colmap => 
	        { 
		        // Inverse(false) makes this side own the association, so changes to Delegators are
		        // written from AccAuth.
		        colmap.Inverse(false); 
	        }, map => 
	        { 
		        map.ManyToMany(); 
	        }); 
        }
    } 
}
