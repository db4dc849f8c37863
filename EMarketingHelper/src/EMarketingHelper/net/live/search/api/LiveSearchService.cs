namespace EMarketingHelper.net.live.search.api {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum PhonebookSortOption {

        /// <remarks/>
        Default,

        /// <remarks/>
        Relevance,

        /// <remarks/>
        Distance,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum SourceType {

        /// <remarks/>
        Spell,

        /// <remarks/>
        Web,

        /// <remarks/>
        Image,

        /// <remarks/>
        RelatedSearch,

        /// <remarks/>
        Phonebook,

        /// <remarks/>
        Showtimes,

        /// <remarks/>
        Weather,

        /// <remarks/>
        Video,

        /// <remarks/>
        Ad,

        /// <remarks/>
        XRank,

        /// <remarks/>
        InstantAnswer,

        /// <remarks/>
        News,

        /// <remarks/>
        QueryLocation,

        /// <remarks/>
        MobileWeb,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum VideoSortOption {

        /// <remarks/>
        Relevance,

        /// <remarks/>
        Date,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/LiveSearch/2008/03/Search")]
    public enum WebSearchOption {

        /// <remarks/>
        DisableHostCollapsing,

        /// <remarks/>
        DisableQueryAlterations,
    }

}
