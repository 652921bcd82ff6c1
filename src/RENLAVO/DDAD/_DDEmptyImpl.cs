/*
 * Binds DDImpl to the local emulations of IAP, ads, logging, rating and more-apps.
 */
namespace RENLAVO
{
    using UnityEngine;
    using UnityEngine.Purchasing;

    class DDEmptyImpl : DDImpl<DDEmptyIAP, DDEmptyAD, DDEmptyLog, DDEmptyRATE, DDEmptyMoreApps>
    {

    }
}
