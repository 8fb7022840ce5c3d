using MiroLin.Web.Modularity;

// The area's module data: area "Recon" (the BL's module code "reconm"), controllers in BRADEREX.Reconciliation.Web.Controllers.
[assembly: ModuleData("Recon", "Reconciliation.Web")]
