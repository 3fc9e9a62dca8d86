/*
 * EventArgs subclass that hands a CustomNativeTemplateAd to event handlers through a settable
 * nativeAd property.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {

        public CustomNativeEventArgs() {
        }

        public CustomNativeTemplateAd nativeAd{
            get;
            set;
        }

    }
}
