/*
 * Implements rating with a Rate method that does nothing.
 */
namespace RENLAVO
{
class DDEmptyRATE : IDDRATE
{
    #region IDDRATE
    public void Rate()
    {

    }
    #endregion IDDRATE
}
}
