/*
 * Single-method contract: Open, with no arguments and no result.
 */
namespace RENLAVO
{
    public interface IDDMoreApps
    {
        void Open();
    }
}
