namespace MiroLin.BL.Extensions
{
}
