namespace EMarketingHelper {
    public enum ReadyState {
        /// <remarks/>
        Uninitialized = 0,

        /// <remarks/>
        Loading = 1,

        /// <remarks/>
        Loaded = 2,

        /// <remarks/>
        Interactive = 3,

        /// <remarks/>
        Complete = 4,
    }
}
