// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): a plain ad stand-in, not the service. A
// load is answered on the next frame, as a network answer would be; Show writes a line instead of
// showing the interstitial.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        string unitId;
        int loadFrame = int.MaxValue;

        public InterstitialAd(string adUnitId)
        {
            unitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loadFrame = Time.frameCount;
        }

        public bool IsLoaded() => Time.frameCount > loadFrame;

        public void Show()
        {
            Console.WriteLine("Interstitial " + unitId + " shown");
        }

        public void Destroy()
        {
            loadFrame = int.MaxValue;
        }
    }
}
