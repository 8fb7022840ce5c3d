using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Right to post imported statements to the modules.</summary>
    public class RunPostRight : SimpleRight<RunPostRight>
    {
        public override string Name => "R_RunPost";
        public override string LocalizedName => SR.FR_RunPost;
        public override short Value => 12;
    }

    /// <summary>Right to undo the posting of imported statements.</summary>
    public class UndoPostRight : SimpleRight<UndoPostRight>
    {
        public override string Name => "R_UndoPost";
        public override string LocalizedName => SR.FR_UndoPost;
        public override short Value => 13;
    }
}
