/*
 * Page ads: check readiness or showing state, and show one with an optional callback.
 */
using System;

namespace RENLAVO
{
    public interface IDDAdPage
    {
        bool PageAdIsReady();
        bool PageAdIsShowing();
        void PageAdShow(Action<bool> aBonusAction = null);
    }
}
