/*
 * Registers rules for every Entity: editability, activable, DefineForUnderXEye and user validator
 * definitions, each with its flag.
 */
using MiroLin.BL.Validation;

namespace MiroLin.BL
{
    public class EntityValidator : ValidationDefEx<Entity>
    {
        public EntityValidator()
        {
            ValidateInstance.DefineEditability(false);
            ValidateInstance.DefineForActivable(true);
            ValidateInstance.DefineForUnderXEye(true);
            ValidateInstance.DefineForUserValidator();
        }
    }
}
