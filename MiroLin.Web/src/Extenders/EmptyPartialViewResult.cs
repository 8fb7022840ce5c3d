/*
 * Partial view result whose execution renders no view and writes nothing.
 */
using System.Web.Mvc;

namespace MiroLin.Web.Extenders
{
    public class EmptyPartialViewResult : PartialViewResult
    {
        public override void ExecuteResult(ControllerContext context)
        {
           
        }
    }
}
