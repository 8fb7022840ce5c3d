using NH = NHibernate;
using NHV = NHibernate.Validator;
using NHVCfg = NHibernate.Validator.Cfg;
using NHVEng = NHibernate.Validator.Engine;
using NHVCore = NHibernate.Validator.Cfg.Core;
using user = MiroLin.BL;
using MiroLin.BL.Extensions;
using MiroLin.BL.Extensions.Traversers;
using MiroLin.Tools;
using MiroLin.BL.NhibAssociations;


namespace MiroLin.BL.FieldValidation
{
}
