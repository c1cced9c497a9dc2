/*
 * Defines the XML-serialized data classes and the SOAP client proxy used to reach the ordering
 * service. The data types are classes with public fields, so nested members such as DishClass,
 * DishUnit or Area stay null until the caller or the deserializer sets them. Each proxy reads its
 * server name when it is constructed and builds its Url once from that. Synchronous methods block
 * inside Invoke and unpack element 0 of the result array. The lookup-list calls also have
 * Begin/End pairs that start through the hiding BeginInvoke.
 */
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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class structArea {
        /// <remarks/>
        public int AreaID;

        /// <remarks/>
        public string AreaName;

        /// <remarks/>
        public int UserArea;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class structTable {
        /// <remarks/>
        public int TableID;

        /// <remarks/>
        public string TableCode;

        /// <remarks/>
        public string TableName;

        /// <remarks/>
        public int PersonLimit;

        /// <remarks/>
        public enumTableStatus TableStatus;

        /// <remarks/>
        public enumTableType TableType;

        /// <remarks/>
        public structArea Area;

        /// <remarks/>
        public int CurrentOrderID;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class strucOrderStatus {
        /// <remarks/>
        public int OrderStatusID;

        /// <remarks/>
        public string OrderStatusName;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class structOrder {
        /// <remarks/>
        public int OrderID;

        /// <remarks/>
        public string OrderCode;

        /// <remarks/>
        public int TableID;

        /// <remarks/>
        public string TableName;

        /// <remarks/>
        public string OrderTime;

        /// <remarks/>
        public string AccountTime;

        /// <remarks/>
        public decimal TotalPrice;

        /// <remarks/>
        public strucOrderStatus OrderStatus;

        /// <remarks/>
        public enumOrderStatus enumOrderStatusObj;

        /// <remarks/>
        public int PersonCount;

        /// <remarks/>
        public int UserID;

        /// <remarks/>
        public string UserName;

        /// <remarks/>
        public int LastModifyUserID;

        /// <remarks/>
        public string LastModifyUserName;
    }
    
    /// <summary>
    /// SOAP client of WDSWebService/WDSWebServiceManage.asmx on the server named by WebServiceServer
    /// in \Program Files\WDSClient\Config.xml (set by WDSClientConfig).
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="WDSWebServiceManageSoap", Namespace="http://tempuri.org/")]
    public class WDSWebServiceManage : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WDSWebServiceManage() {
            // A new DataSet is filled on every construction, so each proxy rereads the file.
            // CLink.GetLink builds a proxy on each call, so an edited server name takes effect on
            // the next GetLink.
            System.Data.DataSet DataSetConfig = new System.Data.DataSet();
            // ReadXml infers the tables from the file's elements. A missing file throws from this
            // constructor, and CLink creates the proxy before its try block, so that exception is
            // not caught by GetLink's retry prompt.
            DataSetConfig.ReadXml(@"\Program Files\WDSClient\Config.xml");
            // Only the first row of the first inferred table is read, and a missing table, row or
            // WebServiceServer column throws here. The value is inserted verbatim between the
            // scheme and the fixed path, so a host followed by a colon and port works, while any
            // spaces or slashes around it end up in the Url.
            this.Url = "http://" + DataSetConfig.Tables[0].Rows[0]["WebServiceServer"].ToString() + "/WDSWebService/WDSWebServiceManage.asmx";
        }
    
        /// <summary>
        /// Starts a call outside the caller's SynchronizationContext. The forms start the Begin... calls
        /// on the UI thread and then block it in the next synchronous call; under Mono the pending calls
        /// would post their completion to that thread and hold the host's two connections for good.
        /// </summary>
        protected new System.IAsyncResult BeginInvoke(string methodName, object[] parameters, System.AsyncCallback callback, object asyncState) {
            // The current context is saved so it can be put back afterwards. On a thread without
            // one it is null, and null is what gets restored.
            System.Threading.SynchronizationContext Context = System.Threading.SynchronizationContext.Current;
            // Clearing the context before the base call means the pending request captures no
            // context from the calling thread.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try {
                // This member hides the base one with new rather than overriding it, so only calls
                // whose static type is this class reach it. The Begin methods below call
                // this.BeginInvoke and bind here, while a call made through the base type would
                // bypass it.
                return base.BeginInvoke(methodName, parameters, callback, asyncState);
            }
            finally {
                // Restoring in finally brings back the caller's context even when base.BeginInvoke
                // throws, so the calling thread never leaves with its context cleared.
                System.Threading.SynchronizationContext.SetSynchronizationContext(Context);
            }
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HelloServer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string HelloServer() {
            // Sends a call with no arguments. CLink.GetLink uses it only to test that the server
            // answers and ignores the string it returns. Invoke blocks until the reply arrives or
            // Timeout elapses, and throws on connection errors and SOAP faults.
            object[] results = this.Invoke("HelloServer", new object[0]);
            // Invoke returns the return value followed by any out parameters, so element 0 is the
            // reply value. The cast throws InvalidCastException if the reply deserializes to
            // another type, and a null reply element yields null.
            return ((string)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CheckUser(string strLoginName, string strPassword) {
            // The object array must list the arguments in the service method's parameter order.
            // Login name and password travel as plain strings in the SOAP body.
            object[] results = this.Invoke("CheckUser", new object[] {
                        strLoginName, strPassword});
            // Unboxing to int throws on a null or non-int element. What the returned number means
            // is decided by the service, not by this proxy.
            return ((int)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LogOut", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogOut() {
            // The result array is dropped because there is no return value, but the call still
            // blocks until the server replies.
            this.Invoke("LogOut", new object[0]);
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetUserList() {
            // No filter is sent, so the whole list comes back as one DataSet whose tables and
            // schema are read from the reply.
            object[] results = this.Invoke("GetUserList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUserList(System.AsyncCallback callback, object asyncState) {
            // Starts through the hiding BeginInvoke above, so the request begins without the
            // caller's context. The IAsyncResult returned here must be passed to EndGetUserList to
            // get the data.
            return this.BeginInvoke("GetUserList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetUserList(System.IAsyncResult asyncResult) {
            // EndInvoke blocks if the call is still running and rethrows any error the call
            // raised, so a failed Begin call reports its failure here.
            object[] results = this.EndInvoke(asyncResult);
            // Same unpacking as the synchronous form: the DataSet is element 0.
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTableListByStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetTableListByStatus(int nTableStatusID, int nAreaID) {
            // The status ID goes first and the area ID second, matching the method's parameter
            // order. Both values are sent as given, with no checks on this side.
            object[] results = this.Invoke("GetTableListByStatus", new object[] {
                        nTableStatusID, nAreaID});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetTableListByStatus(int nTableStatusID, int nAreaID, System.AsyncCallback callback, object asyncState) {
            // Must pass the arguments in the same order as GetTableListByStatus, since both post
            // the same SOAP method.
            return this.BeginInvoke("GetTableListByStatus", new object[] {
                        nTableStatusID, nAreaID}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetTableListByStatus(System.IAsyncResult asyncResult) {
            // Takes the IAsyncResult from BeginGetTableListByStatus and blocks until that call
            // completes.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserAreaList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetUserAreaList() {
            // Sends no arguments and returns the areas in a DataSet. CData.ConvertArea expects an
            // AreaName column in the area table it holds.
            object[] results = this.Invoke("GetUserAreaList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUserAreaList(System.AsyncCallback callback, object asyncState) {
            // Lets a form start the area load, do other work, and then collect the result with
            // EndGetUserAreaList.
            return this.BeginInvoke("GetUserAreaList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetUserAreaList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDishCookTypeList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDishCookTypeList() {
            // Cook types, tastes, dish classes and dishes each come back in their own DataSet, and
            // CData keeps a separate DataTable for each of the four.
            object[] results = this.Invoke("GetDishCookTypeList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDishCookTypeList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDishCookTypeList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetDishCookTypeList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDishTasteList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDishTasteList() {
            object[] results = this.Invoke("GetDishTasteList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDishTasteList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDishTasteList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetDishTasteList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDishClassList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDishClassList() {
            // structDishClass carries a ParentID, but this call returns rows in a DataSet rather
            // than structDishClass objects.
            object[] results = this.Invoke("GetDishClassList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDishClassList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDishClassList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetDishClassList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDishList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetDishList() {
            // CData.ConvertDish reads a DishName column, so the dish table it converts needs that
            // column.
            object[] results = this.Invoke("GetDishList", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDishList(System.AsyncCallback callback, object asyncState) {
            // Starting the dish, class, cook-type and taste loads with their Begin methods lets
            // all four requests be pending at once before the End calls block.
            return this.BeginInvoke("GetDishList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetDishList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTableDetail", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public structTable GetTableDetail(int nTableID) {
            // Returns one structTable built by XmlSerializer from the reply. The nested Area stays
            // null if the reply omits it, and an enum element whose text matches no defined name
            // makes deserialization throw.
            object[] results = this.Invoke("GetTableDetail", new object[] {
                        nTableID});
            return ((structTable)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearTable", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearTable(int nTableID, int nOrderID) {
            // The table ID comes first and the order ID second here, as in SetTableOrder.
            this.Invoke("ClearTable", new object[] {
                        nTableID, nOrderID});
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/FullTable", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void FullTable(int nTableID) {
            // Sends only the table ID; this call attaches no order.
            this.Invoke("FullTable", new object[] {
                        nTableID});
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetTableOrder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetTableOrder(int nTableID, int nOrderID) {
            this.Invoke("SetTableOrder", new object[] {
                        nTableID, nOrderID});
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetOrderTable", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetOrderTable(int nOrderID, int nTableID) {
            // Takes the order ID first and the table ID second, the reverse of SetTableOrder. Both
            // are int, so swapped arguments still compile and only the service would notice them.
            this.Invoke("SetOrderTable", new object[] {
                        nOrderID, nTableID});
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOrderDetailList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetOrderDetailList(int nOrderID) {
            // Returns the order's detail lines as a DataSet, while GetOrderDetail below returns
            // the order header as one structOrder. Both are keyed by the order ID.
            object[] results = this.Invoke("GetOrderDetailList", new object[] {
                        nOrderID});
            return ((System.Data.DataSet)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOrderDetail", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public structOrder GetOrderDetail(int nOrderID) {
            object[] results = this.Invoke("GetOrderDetail", new object[] {
                        nOrderID});
            // The nested OrderStatus is null when the reply omits that element.
            return ((structOrder)(results[0]));
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddNewOrder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddNewOrder(structOrder OrderObj, System.Data.DataSet DataSetOrderDetail) {
            // The order is sent as a serialized structOrder and its lines as a DataSet. Lines held
            // in a DataTable such as CData.DataTableOrderDetail must therefore sit inside a
            // DataSet to be passed here.
            this.Invoke("AddNewOrder", new object[] {
                        OrderObj, DataSetOrderDetail});
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DelayOrder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DelayOrder(structOrder OrderObj, System.Data.DataSet DataSetOrderDetail) {
            // Sends the same two arguments as AddNewOrder, so which of the three calls a caller
            // picks selects the server-side handling, not a different payload.
            this.Invoke("DelayOrder", new object[] {
                        OrderObj, DataSetOrderDetail});
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DelayToPrint", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DelayToPrint(structOrder OrderObj, System.Data.DataSet DataSetOrderDetail) {
            // As with the other void calls, a failure on the server arrives as a SoapException
            // thrown from Invoke rather than as a return value.
            this.Invoke("DelayToPrint", new object[] {
                        OrderObj, DataSetOrderDetail});
        }
    }
}
