namespace PELVAVIO.WDS.WDSClient.WDSWebService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class structDishStatus {
        /// <remarks/>
        public int DishStatusID;

        /// <remarks/>
        public string DishStatusName;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class structDishClass {
        /// <remarks/>
        public int DishClassID;

        /// <remarks/>
        public string DishClassName;

        /// <remarks/>
        public int ParentID;

        /// <remarks/>
        public int Abate;

        /// <remarks/>
        public int BalanceID;

        /// <remarks/>
        public string BalanceName;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class structDishUnit {
        /// <remarks/>
        public int DishUnitID;

        /// <remarks/>
        public string DishUnitName;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class structDish {
        /// <remarks/>
        public int DishID;

        /// <remarks/>
        public int DishCode;

        /// <remarks/>
        public string DishName;

        /// <remarks/>
        public string DishPY;

        /// <remarks/>
        public decimal DishPrice;

        /// <remarks/>
        public string DishDescription;

        /// <remarks/>
        public structDishUnit DishUnit;

        /// <remarks/>
        public structDishClass DishClass;

        /// <remarks/>
        public structDishStatus DishStatus;

        /// <remarks/>
        public int Specification;

        /// <remarks/>
        public int Abate;
    }
}
