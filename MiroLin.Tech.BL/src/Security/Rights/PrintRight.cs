namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Right to print (report) the entities of a rights container.</summary>
    public class PrintRight : SimpleRight<PrintRight>
    {
        public override string Name => "R_Print";
        public override string LocalizedName => SR.FR_Print;
        public override short Value => 7;
    }
}
