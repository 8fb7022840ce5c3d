using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using NHibernate.Validator.Cfg;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;

namespace MiroLin.BL.FieldValidation
{
}
