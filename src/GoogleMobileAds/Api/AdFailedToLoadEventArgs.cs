/*
 * EventArgs subclass that carries one settable Message string to event handlers.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }
        public string Message
        {
            get;
            set;
        }
    }
}
