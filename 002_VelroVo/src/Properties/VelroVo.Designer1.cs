using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace VelroVo.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0"), CompilerGenerated]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public Settings()
        {
            // Mono reads no user-scoped values from the program's config file: they become the
            // defaults here.
            ClientSettingsSection sec = ConfigurationManager.GetSection("userSettings/VelroVo.Properties.Settings") as ClientSettingsSection;
            if (sec != null)
                foreach (SettingElement el in sec.Settings)
                    if (this.Properties[el.Name] != null)
                        this.Properties[el.Name].DefaultValue = el.Value.ValueXml.InnerText;
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("dbhost.example\\SID2")]
        public string Server
        {
            get
            {
                return (string)this["Server"];
            }
            set
            {
                this["Server"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("Deliveries")]
        public string Database
        {
            get
            {
                return (string)this["Database"];
            }
            set
            {
                this["Database"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("sa")]
        public string Username
        {
            get
            {
                return (string)this["Username"];
            }
            set
            {
                this["Username"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("ENCRYPTED_PASSWORD_PLACEHOLDER")]
        public string Password
        {
            get
            {
                return (string)this["Password"];
            }
            set
            {
                this["Password"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("10")]
        public string ConnectionTimeout
        {
            get
            {
                return (string)this["ConnectionTimeout"];
            }
            set
            {
                this["ConnectionTimeout"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("20")]
        public string CommandTimeout
        {
            get
            {
                return (string)this["CommandTimeout"];
            }
            set
            {
                this["CommandTimeout"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("8192")]
        public string PacketSize
        {
            get
            {
                return (string)this["PacketSize"];
            }
            set
            {
                this["PacketSize"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("NS_PASSWORD_PLACEHOLDER")]
        public string NS_Pwd
        {
            get
            {
                return (string)this["NS_Pwd"];
            }
            set
            {
                this["NS_Pwd"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("3")]
        public string NS_RoleID
        {
            get
            {
                return (string)this["NS_RoleID"];
            }
            set
            {
                this["NS_RoleID"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("NS_ACCOUNT_PLACEHOLDER")]
        public string NS_Account
        {
            get
            {
                return (string)this["NS_Account"];
            }
            set
            {
                this["NS_Account"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("user@company.example")]
        public string NS_Email
        {
            get
            {
                return (string)this["NS_Email"];
            }
            set
            {
                this["NS_Email"] = value;
            }
        }

        [ApplicationScopedSetting(), DebuggerNonUserCode, SpecialSetting(SpecialSetting.ConnectionString), DefaultSettingValue("Data Source=dbhost.example\\SID2;Initial Catalog=Deliveries;Integrated Security=True")]
        public string DeliveriesConnectionString
        {
            get
            {
                return (string)this["DeliveriesConnectionString"];
            }
        }

        [ApplicationScopedSetting(), DebuggerNonUserCode, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("https://webservices.netsuite.com/services/NetSuitePort_2010_2")]
        public string VelroVo_com_netsuite_webservices_NetSuiteService
        {
            get
            {
                return (string)this["VelroVo_com_netsuite_webservices_NetSuiteService"];
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("0")]
        public int dfNameSpaceIdx
        {
            get
            {
                return (int)this["dfNameSpaceIdx"];
            }
            set
            {
                this["dfNameSpaceIdx"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("NetixchangeIn")]
        public string dfFldrIn
        {
            get
            {
                return (string)this["dfFldrIn"];
            }
            set
            {
                this["dfFldrIn"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("NetixchangeOut")]
        public string dfFldrOut
        {
            get
            {
                return (string)this["dfFldrOut"];
            }
            set
            {
                this["dfFldrOut"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("Sarnia")]
        public string SiteName
        {
            get
            {
                return (string)this["SiteName"];
            }
            set
            {
                this["SiteName"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("0")]
        public int FrmRptCo
        {
            get
            {
                return (int)this["FrmRptCo"];
            }
            set
            {
                this["FrmRptCo"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("0")]
        public int frmRptType
        {
            get
            {
                return (int)this["frmRptType"];
            }
            set
            {
                this["frmRptType"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool frmRptOptWS
        {
            get
            {
                return (bool)this["frmRptOptWS"];
            }
            set
            {
                this["frmRptOptWS"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("False")]
        public bool frmRptOptTD
        {
            get
            {
                return (bool)this["frmRptOptTD"];
            }
            set
            {
                this["frmRptOptTD"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("0")]
        public int frmScan
        {
            get
            {
                return (int)this["frmScan"];
            }
            set
            {
                this["frmScan"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("a790a734-38cc-4c60-aa60-db75bbc782e9")]
        public Guid PDF_Co
        {
            get
            {
                return (Guid)this["PDF_Co"];
            }
            set
            {
                this["PDF_Co"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("C:\\Deliveries\\PDFs_FldrErr")]
        public string PDF_FldrErr
        {
            get
            {
                return (string)this["PDF_FldrErr"];
            }
            set
            {
                this["PDF_FldrErr"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("C:\\Deliveries\\PDFs_FldrIn")]
        public string PDF_FldrIn
        {
            get
            {
                return (string)this["PDF_FldrIn"];
            }
            set
            {
                this["PDF_FldrIn"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("C:\\Deliveries\\PDFs_FldrOut")]
        public string PDF_FldrOut
        {
            get
            {
                return (string)this["PDF_FldrOut"];
            }
            set
            {
                this["PDF_FldrOut"] = value;
            }
        }

        [ApplicationScopedSetting(), DebuggerNonUserCode, SpecialSetting(SpecialSetting.ConnectionString), DefaultSettingValue("Data Source=dbhost.example\\SID2;Initial Catalog=Deliveries;Integrated Security=True")]
        public string m_Connection
        {
            get
            {
                return (string)this["m_Connection"];
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("UPS_ACCESS_LICENSE_PLACEHOLDER")]
        public string UPSAccessLicenseNumber
        {
            get
            {
                return (string)this["UPSAccessLicenseNumber"];
            }
            set
            {
                this["UPSAccessLicenseNumber"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("UPS_USER_PLACEHOLDER")]
        public string UPSUserID
        {
            get
            {
                return (string)this["UPSUserID"];
            }
            set
            {
                this["UPSUserID"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("UPS_PASSWORD_PLACEHOLDER")]
        public string UPSPassword
        {
            get
            {
                return (string)this["UPSPassword"];
            }
            set
            {
                this["UPSPassword"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("https://wwwcie.ups.com/ups.app/xml/AV")]
        public string UPSAVTestingUrl
        {
            get
            {
                return (string)this["UPSAVTestingUrl"];
            }
            set
            {
                this["UPSAVTestingUrl"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("https://onlinetools.ups.com/ups.app/xml/AV")]
        public string UPSAVProductionUrl
        {
            get
            {
                return (string)this["UPSAVProductionUrl"];
            }
            set
            {
                this["UPSAVProductionUrl"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("https://onlinetools.ups.com/ups.app/xml/XAV")]
        public string UPSXAVProductionUrl
        {
            get
            {
                return (string)this["UPSXAVProductionUrl"];
            }
            set
            {
                this["UPSXAVProductionUrl"] = value;
            }
        }

        [UserScopedSetting(), DebuggerNonUserCode, DefaultSettingValue("https://wwwcie.ups.com/ups.app/xml/XAV")]
        public string UPSXAVTestingUrl
        {
            get
            {
                return (string)this["UPSXAVTestingUrl"];
            }
            set
            {
                this["UPSXAVTestingUrl"] = value;
            }
        }

        private void SettingChangingEventHandler(object sender, SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, CancelEventArgs e)
        {
            // Mono saves a setting not read yet as empty, so each is set to its value first.
            foreach (SettingsProperty p in this.Properties)
                this[p.Name] = this[p.Name];
        }
    }
}
