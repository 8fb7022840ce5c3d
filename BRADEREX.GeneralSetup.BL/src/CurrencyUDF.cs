/*
 * EntityUDF for Currency with string keys, tagged with a fixed ClassId.
 */
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.GeneralSetup.BL
{
    [MiroLin.Tools.ClassId("A29B9C87-34C0-4556-87A1-6EEF91B8FD13")]
    public class CurrencyUDF : EntityUDF<Currency, string>
    { }
}
