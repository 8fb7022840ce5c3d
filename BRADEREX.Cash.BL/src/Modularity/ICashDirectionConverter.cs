using MiroLin.BL.Direction;

namespace BRADEREX.Cash.BL.Modularity
{
    /// <summary>The direction symbols and amount texts of the Cash module.</summary>
    public interface ICashDirectionConverter : IDirectionConverter
    {
    }
}
