/*
 * Event data that carries a settable CustomNativeTemplateAd reference.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs()
        {
        }

        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
