/*
 * Implements every ad interface without a real SDK. Banners do nothing, ads never report ready or
 * showing, and showing a reward or page ad calls back at once with a random result.
 */
namespace RENLAVO
{
using UnityEngine;
    using System;

    class DDEmptyAD : IDDAD, IDDAdBanner, IDDAdReward, IDDAdPage
    {
        #region IDDAdBanner
        public void BannerAdShow(bool aBottom = true)
        {

        }
        public void BannerAdDestroy()
        {

        }
        #endregion IDDAdBanner

        #region IDDAdReward
        public bool RewardAdIsReady()
        {
            return false;
        }
        public bool RewardAdIsShowing()
        {
            return false;
        }
        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            // Success is true exactly when DDAdRandom.Range(0, 2) returns 0.
            int bonus = DDAdRandom.Range(0, 2);
            if (aBonusAction != null)
            {
                aBonusAction(bonus == 0);
            }
        }
        #endregion IDDAdReward

        #region IDDAdPage
        public bool PageAdIsReady()
        {
            return false;
        }
        public bool PageAdIsShowing()
        {
            return false;
        }
        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            // Same random outcome as RewardAdShow, with no readiness check.
            int bonus = DDAdRandom.Range(0, 2);
            if (aBonusAction != null)
            {
                aBonusAction(bonus == 0);
            }
        }
        #endregion //IDDAdPage
    }
}
