using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace VelroVo.com.netsuite.webservices
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(
	    Namespace="urn:purchases_2010_2.transactions.webservices.netsuite.com")]
	public class PurchaseOrderItem {
        public RecordRef item { get; set; }

        public long line { get; set; }

        [XmlIgnoreAttribute()]
        public bool lineSpecified { get; set; }

        public string vendorName { get; set; }

        public double quantityReceived { get; set; }

        [XmlIgnoreAttribute()]
        public bool quantityReceivedSpecified { get; set; }

        public double quantityBilled { get; set; }

        [XmlIgnoreAttribute()]
        public bool quantityBilledSpecified { get; set; }

        public double quantityAvailable { get; set; }

        [XmlIgnoreAttribute()]
        public bool quantityAvailableSpecified { get; set; }

        public double quantityOnHand { get; set; }

        [XmlIgnoreAttribute()]
        public bool quantityOnHandSpecified { get; set; }

        public RecordRef taxCode { get; set; }

        public double taxRate1 { get; set; }

        [XmlIgnoreAttribute()]
        public bool taxRate1Specified { get; set; }

        public double taxRate2 { get; set; }

        [XmlIgnoreAttribute()]
        public bool taxRate2Specified { get; set; }

        public double quantity { get; set; }

        [XmlIgnoreAttribute()]
        public bool quantitySpecified { get; set; }

        public double tax1Amt { get; set; }

        [XmlIgnoreAttribute()]
        public bool tax1AmtSpecified { get; set; }

        public double grossAmt { get; set; }

        [XmlIgnoreAttribute()]
        public bool grossAmtSpecified { get; set; }

        public RecordRef units { get; set; }

        public string serialNumbers { get; set; }

        public string description { get; set; }

        public string rate { get; set; }

        public double amount { get; set; }

        [XmlIgnoreAttribute()]
        public bool amountSpecified { get; set; }

        [XmlArrayItemAttribute("customField", Namespace="urn:core_2010_2.platform.webservices.netsuite.com", IsNullable=false)]
        public CustomFieldRef[] options { get; set; }

        public RecordRef department { get; set; }

        public RecordRef @class { get; set; }

        public RecordRef location { get; set; }

        public RecordRef landedCostCategory { get; set; }

        public RecordRef customer { get; set; }

        public bool isBillable { get; set; }

        [XmlIgnoreAttribute()]
        public bool isBillableSpecified { get; set; }

        public TransactionBillVarianceStatus billVarianceStatus { get; set; }

        [XmlIgnoreAttribute()]
        public bool billVarianceStatusSpecified { get; set; }

        public bool matchBillToReceipt { get; set; }

        [XmlIgnoreAttribute()]
        public bool matchBillToReceiptSpecified { get; set; }

        public bool isClosed { get; set; }

        [XmlIgnoreAttribute()]
        public bool isClosedSpecified { get; set; }

        [XmlArrayItemAttribute("customField", Namespace = "urn:core_2010_2.platform.webservices.netsuite.com", IsNullable = false)]
        public CustomFieldRef[] customFieldList { get; set; }
    }
}
