/*
 * Validation definition for XEyeTicketStepUserAction that adds no rules of its own.
 */
using MiroLin.BL.Validation;

namespace MiroLin.Tech.BL.XEye
{
    public class XEyeTicketStepUserActionValidator : ValidationDefEx<XEyeTicketStepUserAction>
    {
    }
}
