namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Event args that provides the error message from when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AdFailedToLoadEventArgs()
        {
        }

        /// <summary>
        /// Gets or sets the failed ad's error message.
        /// </summary>
        /// <value>The failed ad's error message.</value>
        public string Message { get; set; }
    }
}
