using MiroLin.Web.Modularity;

[assembly: ModuleData("Administration", "Administration.Web")]
