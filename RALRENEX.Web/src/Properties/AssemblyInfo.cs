using MiroLin.Web.Modularity;

// The area's module data: area "DI" (the BL's module code), controllers in RALRENEX.Web.Controllers.
[assembly: ModuleData("DI", "Web")]
