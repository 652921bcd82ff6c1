/*
 * Single-method contract: Rate, with no arguments and no result.
 */
namespace RENLAVO
{
    public interface IDDRATE
    {
        void Rate();
    }
}
