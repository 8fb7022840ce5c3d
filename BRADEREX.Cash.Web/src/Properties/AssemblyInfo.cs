using MiroLin.Web.Modularity;

// The area's module data: area "Cash" (its views are under ~/Views/Cash), controllers in BRADEREX.Cash.Web.Controllers.
[assembly: ModuleData("Cash", "Cash.Web")]
