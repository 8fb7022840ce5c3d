using MiroLin.BL.Extensions;
using NHVC = NHibernate.Validator.Constraints;

namespace MiroLin.BL.FieldValidation
{
}
