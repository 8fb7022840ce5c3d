using NH = NHibernate;
using NHV = NHibernate.Validator;
using NHVCfg = NHibernate.Validator.Cfg;
using NHVEng = NHibernate.Validator.Engine;
using user = MiroLin.BL;
using MiroLin.BL.Extensions;
using MiroLin.Tools;


namespace MiroLin.BL.FieldValidation
{
}
