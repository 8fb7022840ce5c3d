/*
 * Declares the Route and VirtualRoute strings carried by interco entities.
 */
namespace BRADEREX.Cash.BL.Intercompany
{
    public interface IInterco
    {
        string Route { get; set; }
        string VirtualRoute { get; set; }
    }
}
