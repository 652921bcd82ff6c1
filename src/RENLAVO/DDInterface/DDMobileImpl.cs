/*
 * Plugs the mobile IAP, ad, log, rating and more-apps implementations into DDImpl.
 */
using UnityEngine;

namespace RENLAVO
{
    internal class DDMobileImpl : DDImpl<DDMobileIap, DDMobileAd, DDMobileLog, DDMobileRATE, DDMobileMoreapps>
    {
    }
}
