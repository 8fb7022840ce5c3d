using MiroLin.Web.Modularity;

// The area's module data: area "Common" (its precompiled views are ~/Views/Common/...), controllers in BRADEREX.GeneralSetup.Web.Controllers.
[assembly: ModuleData("Common", "GeneralSetup.Web")]
