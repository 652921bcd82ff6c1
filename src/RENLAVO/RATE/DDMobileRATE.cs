/*
 * Rating is handed entirely to DDReview.myReviewByEmailOrStore.
 */
using UnityEngine;


namespace RENLAVO
{
    internal class DDMobileRATE : IDDRATE
    {
        public void Rate()
        {
            DDReview.myReviewByEmailOrStore();
            return;
        }
    }
}
