using Castle.Windsor;

namespace BRADEREX.Cash.BL.Data.Transaction.Validator
{
}
