using MiroLin.Web.Modularity;

// The area's module data: area "Batigest" (the BL's module code), controllers in ALRIMEX.Batigest.Web.Controllers.
[assembly: ModuleData("Batigest", "Batigest.Web")]
