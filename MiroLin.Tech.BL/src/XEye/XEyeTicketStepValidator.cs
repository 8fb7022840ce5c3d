/*
 * Validation definition for XEyeTicketStep that adds no rules of its own.
 */
using MiroLin.BL.Validation;

namespace MiroLin.Tech.BL.XEye
{
    public class XEyeTicketStepValidator : ValidationDefEx<XEyeTicketStep>
    {
    }
}
