using MiroLin.Web.Modularity;

// The area's module data: area "AccAuth" (its controllers' area, Areas.AccAuth in the model namespaces), controllers in BRADEREX.AccAuthorization.Web.Controllers.
[assembly: ModuleData("AccAuth", "AccAuthorization.Web")]
