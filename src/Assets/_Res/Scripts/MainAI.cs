/*
 * Shows the banner ad when this object starts.
 */
using UnityEngine;
using RENLAVO;
public class MainAI : MonoBehaviour
{
	void Start ()
    {
        DDAd.sInstance.BannerAdShow(true);
	}
	
}
