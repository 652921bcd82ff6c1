/*
 * Rewarded-ad contract: readiness and showing checks, and a show call with an optional bool
 * callback.
 */
using System;

namespace RENLAVO
{
    public interface IDDAdReward
    {
        bool RewardAdIsReady();
        bool RewardAdIsShowing();
        void RewardAdShow(Action<bool> aBonusAction = null);
    }
}
