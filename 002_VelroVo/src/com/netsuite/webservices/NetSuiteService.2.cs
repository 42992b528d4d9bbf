namespace VelroVo.com.netsuite.webservices {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <summary>
    /// The NetSuite web-service client (2010_2 endpoint): the web methods the program calls. The
    /// address comes from the setting VelroVo_com_netsuite_webservices_NetSuiteService.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NetSuiteBinding", Namespace="urn:platform_2010_2.webservices.netsuite.com")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Record))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseRef))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchRecord))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomFieldRef))]
    public partial class NetSuiteService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public NetSuiteService() {
            this.Url = global::VelroVo.Properties.Settings.Default.VelroVo_com_netsuite_webservices_NetSuiteService;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("login", RequestNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", ResponseNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("sessionResponse")]
        public SessionResponse login(Passport passport) {
            object[] results = this.Invoke("login", new object[] {
                        passport});
            return ((SessionResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("logout", RequestNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", ResponseNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("sessionResponse")]
        public SessionResponse logout() {
            object[] results = this.Invoke("logout", new object[0]);
            return ((SessionResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("search", RequestNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", ResponseNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("searchResult", Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
        public SearchResult search(SearchRecord searchRecord) {
            object[] results = this.Invoke("search", new object[] {
                        searchRecord});
            return ((SearchResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("add", RequestNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", ResponseNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("writeResponse")]
        public WriteResponse add(Record record) {
            object[] results = this.Invoke("add", new object[] {
                        record});
            return ((WriteResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getList", RequestNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", ResponseNamespace="urn:messages_2010_2.platform.webservices.netsuite.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("readResponseList")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("readResponse", IsNullable=false)]
        public ReadResponse[] getList([System.Xml.Serialization.XmlElementAttribute("baseRef")] BaseRef[] baseRef) {
            object[] results = this.Invoke("getList", new object[] {
                        baseRef});
            return ((ReadResponse[])(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class Passport {
        public string email { get; set; }
        public string password { get; set; }
        public string account { get; set; }
        public RecordRef role { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecordRef))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public abstract partial class BaseRef {
        public string name { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class RecordRef : BaseRef {
        [XmlAttributeAttribute()]
        public string internalId { get; set; }
        [XmlAttributeAttribute()]
        public string externalId { get; set; }
        [XmlAttributeAttribute()]
        public RecordType type { get; set; }
        [XmlIgnoreAttribute()]
        public bool typeSpecified { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class ListOrRecordRef {
        public string name { get; set; }
        [XmlAttributeAttribute()]
        public string internalId { get; set; }
        [XmlAttributeAttribute()]
        public string externalId { get; set; }
        [XmlAttributeAttribute()]
        public string typeId { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class Status {
        [XmlElementAttribute("statusDetail")]
        public StatusDetail[] statusDetail { get; set; }
        [XmlAttributeAttribute()]
        public bool isSuccess { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class StatusDetail {
        public StatusDetailCodeType code { get; set; }
        public string message { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:messages_2010_2.platform.webservices.netsuite.com")]
    public partial class SessionResponse {
        [XmlElementAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
        public Status status { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:messages_2010_2.platform.webservices.netsuite.com")]
    public partial class WriteResponse {
        [XmlElementAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
        public Status status { get; set; }
        public BaseRef baseRef { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:messages_2010_2.platform.webservices.netsuite.com")]
    public partial class ReadResponse {
        [XmlElementAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
        public Status status { get; set; }
        public Record record { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class SearchResult {
        public Status status { get; set; }
        public int totalRecords { get; set; }
        [XmlIgnoreAttribute()]
        public bool totalRecordsSpecified { get; set; }
        [XmlArrayItemAttribute("record", IsNullable=false)]
        public Record[] recordList { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Customer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SalesOrder))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public abstract partial class Record {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public abstract partial class SearchRecordBasic : SearchRecord {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public abstract partial class SearchRow {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:employees_2010_2.lists.webservices.netsuite.com")]
    public partial class EmployeeSearchRow : SearchRow {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class SearchStringField {
        public string searchValue { get; set; }
        [XmlAttributeAttribute()]
        public SearchStringFieldOperator @operator { get; set; }
        [XmlIgnoreAttribute()]
        public bool operatorSpecified { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class CustomerSearchBasic : SearchRecordBasic {
        public SearchStringField entityId { get; set; }
        public SearchStringField zipCode { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerSearch : SearchRecord {
        public CustomerSearchBasic basic { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class Customer : Record {
        public string entityId { get; set; }
        public string companyName { get; set; }
        public RecordRef entityStatus { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public EmailPreference emailPreference { get; set; }
        [XmlIgnoreAttribute()]
        public bool emailPreferenceSpecified { get; set; }
        public CustomerAddressbookList addressbookList { get; set; }
        [XmlAttributeAttribute()]
        public string internalId { get; set; }
        [XmlAttributeAttribute()]
        public string externalId { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerAddressbookList {
        [XmlElementAttribute("addressbook")]
        public CustomerAddressbook[] addressbook { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerAddressbook {
        public bool defaultShipping { get; set; }
        [XmlIgnoreAttribute()]
        public bool defaultShippingSpecified { get; set; }
        public bool defaultBilling { get; set; }
        [XmlIgnoreAttribute()]
        public bool defaultBillingSpecified { get; set; }
        public string label { get; set; }
        public string attention { get; set; }
        public string addressee { get; set; }
        public string phone { get; set; }
        public string addr1 { get; set; }
        public string addr2 { get; set; }
        public string city { get; set; }
        public string zip { get; set; }
        public Country country { get; set; }
        [XmlIgnoreAttribute()]
        public bool countrySpecified { get; set; }
        public string state { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sales_2010_2.transactions.webservices.netsuite.com")]
    public partial class SalesOrder : Record {
        public RecordRef entity { get; set; }
        public System.DateTime tranDate { get; set; }
        [XmlIgnoreAttribute()]
        public bool tranDateSpecified { get; set; }
        public SalesOrderOrderStatus orderStatus { get; set; }
        [XmlIgnoreAttribute()]
        public bool orderStatusSpecified { get; set; }
        public string otherRefNum { get; set; }
        public bool toBePrinted { get; set; }
        [XmlIgnoreAttribute()]
        public bool toBePrintedSpecified { get; set; }
        public ShipAddress transactionShipAddress { get; set; }
        public SalesOrderItemList itemList { get; set; }
        [XmlArrayItemAttribute("customField", Namespace="urn:core_2010_2.platform.webservices.netsuite.com", IsNullable=false)]
        public CustomFieldRef[] customFieldList { get; set; }
        [XmlAttributeAttribute()]
        public string internalId { get; set; }
        [XmlAttributeAttribute()]
        public string externalId { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sales_2010_2.transactions.webservices.netsuite.com")]
    public partial class SalesOrderItemList {
        [XmlElementAttribute("item")]
        public SalesOrderItem[] item { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sales_2010_2.transactions.webservices.netsuite.com")]
    public partial class SalesOrderItem {
        public RecordRef item { get; set; }
        public double quantity { get; set; }
        [XmlIgnoreAttribute()]
        public bool quantitySpecified { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ShipAddress {
        public string shipAttention { get; set; }
        public string shipAddressee { get; set; }
        public string shipPhone { get; set; }
        public string shipAddr1 { get; set; }
        public string shipAddr2 { get; set; }
        public string shipCity { get; set; }
        public string shipState { get; set; }
        public string shipZip { get; set; }
        public Country shipCountry { get; set; }
        [XmlIgnoreAttribute()]
        public bool shipCountrySpecified { get; set; }
        public bool shipIsResidential { get; set; }
        [XmlIgnoreAttribute()]
        public bool shipIsResidentialSpecified { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StringCustomFieldRef))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SelectCustomFieldRef))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public abstract partial class CustomFieldRef {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class StringCustomFieldRef : CustomFieldRef {
        public string value { get; set; }
        [XmlAttributeAttribute()]
        public string internalId { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:core_2010_2.platform.webservices.netsuite.com")]
    public partial class SelectCustomFieldRef : CustomFieldRef {
        public ListOrRecordRef value { get; set; }
        [XmlAttributeAttribute()]
        public string internalId { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2010_2.platform.webservices.netsuite.com")]
    public enum RecordType {
        customer,
        inventoryItem,
        otherChargeSaleItem,
        salesOrder,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2010_2.platform.webservices.netsuite.com")]
    public enum SearchStringFieldOperator {
        [XmlEnumAttribute("is")]
        @is,
        contains,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.common_2010_2.platform.webservices.netsuite.com")]
    public enum Country {
        _canada,
        _unitedStates,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2010_2.lists.webservices.netsuite.com")]
    public enum EmailPreference {
        _hTML,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2010_2.transactions.webservices.netsuite.com")]
    public enum SalesOrderOrderStatus {
        _pendingFulfillment,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.purchases_2010_2.transactions.webservices.netsuite.com")]
    public enum TransactionBillVarianceStatus {
        _pending,
    }
}
