using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Extensions;
using MiroLin.Tools;

using NHV = NHibernate.Validator;

namespace MiroLin.BL.FieldValidation
{
}
