using MiroLin.BL;
using BRADEREX.Cash.BL.Data.Transaction.Validator;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.Data.Transaction.Validator
{
}
