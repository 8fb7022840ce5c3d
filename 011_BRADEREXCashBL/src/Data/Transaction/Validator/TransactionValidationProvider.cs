using Castle.Windsor;
using BRADEREX.Cash.BL.CB;

namespace BRADEREX.Cash.BL.Data.Transaction.Validator
{
}
