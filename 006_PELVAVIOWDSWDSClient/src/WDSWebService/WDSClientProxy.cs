namespace PELVAVIO.WDS.WDSClient.WDSWebService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum enumDishStatus {
        /// <remarks/>
        All,
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Lack,
        
        /// <remarks/>
        Time,
    }


    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum enumOrderDetailStatus {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Booked,
        
        /// <remarks/>
        Ordered,
        
        /// <remarks/>
        Prepared,
        
        /// <remarks/>
        Printed,
        
        /// <remarks/>
        Hastened,
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        Untreat,
    }    
 

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum enumOrderStatus {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Booked,
        
        /// <remarks/>
        Ordering,
        
        /// <remarks/>
        Sending,
        
        /// <remarks/>
        Ordered,
        
        /// <remarks/>
        Waiting,
        
        /// <remarks/>
        Hastened,
        
        /// <remarks/>
        Billing,
        
        /// <remarks/>
        Billed,
    }    
 

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum enumTableStatus {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Free,
        
        /// <remarks/>
        Book,
        
        /// <remarks/>
        Full,
    }    
 

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum enumTableType {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Hall,
        
        /// <remarks/>
        Cabby,
    }
}
