/*
 * Two data kinds for the Crystal worker: a report or a DOM.
 */
namespace MiroLin.Tech.BL.Reporting
{
    public enum CrystalWorkerDataType
    {
        Report,
        DOM
    }
}
