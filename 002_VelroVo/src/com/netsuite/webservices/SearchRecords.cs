// The search record types that the generated proxy names only in the XmlInclude attributes of
// SearchRecord and in the property types of EmployeeSearch: empty, so that the proxy compiles and
// its serializers can be built. The *SearchBasic types are in the common schema, the others in
// the schema of their record's area.
namespace VelroVo.com.netsuite.webservices {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class AccountSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class AccountSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class AccountSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class AccountingPeriodSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class AccountingPeriodSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class AccountingPeriodSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class BinSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class BinSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class BinSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class BudgetSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class BudgetSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class BudgetSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class CalendarEventSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class CalendarEventSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class CalendarEventSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:marketing_2010_2.lists.webservices.netsuite.com")]
    public partial class CampaignSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:marketing_2010_2.lists.webservices.netsuite.com")]
    public partial class CampaignSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class CampaignSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ClassificationSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ClassificationSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ClassificationSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ContactCategorySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ContactCategorySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ContactCategorySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ContactRoleSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ContactRoleSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ContactRoleSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class ContactSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class ContactSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ContactSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:customization_2010_2.setup.webservices.netsuite.com")]
    public partial class CustomListSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class CustomListSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:customization_2010_2.setup.webservices.netsuite.com")]
    public partial class CustomRecordSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:customization_2010_2.setup.webservices.netsuite.com")]
    public partial class CustomRecordSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class CustomRecordSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerCategorySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerCategorySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class CustomerCategorySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerStatusSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class CustomerStatusSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class CustomerStatusSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class DepartmentSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class DepartmentSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class DepartmentSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class EmployeeSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class EntityGroupSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class EntityGroupSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class EntityGroupSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class EntitySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ExpenseCategorySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ExpenseCategorySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ExpenseCategorySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:filecabinet_2010_2.documents.webservices.netsuite.com")]
    public partial class FileSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:filecabinet_2010_2.documents.webservices.netsuite.com")]
    public partial class FileSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class FileSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:filecabinet_2010_2.documents.webservices.netsuite.com")]
    public partial class FolderSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:filecabinet_2010_2.documents.webservices.netsuite.com")]
    public partial class FolderSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class FolderSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class GiftCertificateSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class GiftCertificateSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class GiftCertificateSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class GroupMemberSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class IssueSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class IssueSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class IssueSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ItemSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class ItemSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ItemSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class JobSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class JobSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class JobSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class JobStatusSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class JobStatusSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class JobStatusSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class JobTypeSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class JobTypeSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class JobTypeSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class LocationSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class LocationSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class LocationSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:communication_2010_2.general.webservices.netsuite.com")]
    public partial class MessageSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:communication_2010_2.general.webservices.netsuite.com")]
    public partial class MessageSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class MessageSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:communication_2010_2.general.webservices.netsuite.com")]
    public partial class NoteSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:communication_2010_2.general.webservices.netsuite.com")]
    public partial class NoteSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class NoteSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class NoteTypeSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class NoteTypeSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class NoteTypeSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sales_2010_2.transactions.webservices.netsuite.com")]
    public partial class OpportunitySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sales_2010_2.transactions.webservices.netsuite.com")]
    public partial class OpportunitySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class OpportunitySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class OriginatingLeadSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class OriginatingLeadSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class PartnerCategorySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class PartnerCategorySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class PartnerCategorySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class PartnerSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class PartnerSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class PartnerSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class PaymentMethodSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class PaymentMethodSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class PaymentMethodSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class PhoneCallSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class PhoneCallSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class PhoneCallSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class PriceLevelSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class PriceLevelSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class PriceLevelSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ProjectTaskAssignmentSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class ProjectTaskSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class ProjectTaskSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class ProjectTaskSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:marketing_2010_2.lists.webservices.netsuite.com")]
    public partial class PromotionCodeSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:marketing_2010_2.lists.webservices.netsuite.com")]
    public partial class PromotionCodeSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class PromotionCodeSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class SalesRoleSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class SalesRoleSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class SalesRoleSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:website_2010_2.lists.webservices.netsuite.com")]
    public partial class SiteCategorySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:website_2010_2.lists.webservices.netsuite.com")]
    public partial class SiteCategorySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class SiteCategorySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class SolutionSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class SolutionSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class SolutionSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class SubsidiarySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class SubsidiarySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class SubsidiarySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class SupportCaseSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class SupportCaseSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class SupportCaseSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class TaskSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:scheduling_2010_2.activities.webservices.netsuite.com")]
    public partial class TaskSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class TaskSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class TermSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class TermSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class TermSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:employees_2010_2.lists.webservices.netsuite.com")]
    public partial class TimeBillSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:employees_2010_2.lists.webservices.netsuite.com")]
    public partial class TimeBillSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class TimeBillSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class TopicSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:support_2010_2.lists.webservices.netsuite.com")]
    public partial class TopicSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class TopicSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sales_2010_2.transactions.webservices.netsuite.com")]
    public partial class TransactionSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sales_2010_2.transactions.webservices.netsuite.com")]
    public partial class TransactionSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class TransactionSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class UnitsTypeSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class UnitsTypeSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class UnitsTypeSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class VendorCategorySearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class VendorCategorySearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class VendorCategorySearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class VendorSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:relationships_2010_2.lists.webservices.netsuite.com")]
    public partial class VendorSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class VendorSearchBasic : SearchRecordBasic {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class WinLossReasonSearch : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:accounting_2010_2.lists.webservices.netsuite.com")]
    public partial class WinLossReasonSearchAdvanced : SearchRecord {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:common_2010_2.platform.webservices.netsuite.com")]
    public partial class WinLossReasonSearchBasic : SearchRecordBasic {
    }
    
}
