/*
 * One ad service covering banner, reward and page ads together.
 */
namespace RENLAVO
{
    public interface IDDAD : IDDAdBanner, IDDAdReward, IDDAdPage
    {
    }
}
