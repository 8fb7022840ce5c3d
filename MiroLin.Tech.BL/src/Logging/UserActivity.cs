namespace MiroLin.Tech.BL.Logging.UserActivity
{
    /// <summary>Kind of user action an activity log entry records.</summary>
    public enum ActionType
    {
        NoType, NA, Other, System, SystemFunction, Plugin,
        Open, Read, View, ListView, GetList, Page, Modal, IndexActivity, Search, GridFiltering, SelectionEntities, OpenReadUpdate,
        Create, Edit, Modify, Update, UpdateModify, UpdateEntity, ItemUpdate, Save, Delete, Deactivated, DataChange, ListChange, ModelDependent,
        Execute, Export, DataExport, ExportToExcel, ExportReport, Report
    }

    /// <summary>How much of an action the activity log leaves out.</summary>
    public enum IgnoreLogLevel
    {
        NoIgnore, IgnoreShowing, FullIgnore, EntirelyIgnore
    }
}
