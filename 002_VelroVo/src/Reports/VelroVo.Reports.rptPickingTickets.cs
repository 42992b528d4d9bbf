/*
 * Seven report classes derive from the Crystal Reports ReportClass, one per .rpt file. None adds
 * behavior of its own. Each overrides the same three properties with getters that return constants
 * and setters that do nothing, so the names cannot be changed at run time. A caller only creates
 * an instance, and the base class finds the report from these names, so no other setup is needed.
 * Six classes are picking-ticket layouts for different shipping modes, and the seventh is the
 * accounting batch report.
 */
namespace VelroVo.Reports
{
    using CrystalDecisions.CrystalReports.Engine;

    // The picking-ticket reports and the batch report of the orders exported to accounting (AR),
    // in the shape of rptProdRequired; each loads its embedded .rpt definition.

    public class rptPickingTicketUPSConnect : ReportClass
    {
        /// <summary>
        /// Short name of the embedded report file; it must equal the file-name part of
        /// FullResourceName.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "rptPickingTicketUPSConnect.rpt";
            }
            // Empty on purpose: any value assigned is dropped, and the getter keeps returning the
            // same constant.
            set
            {
            }
        }

        /// <summary>
        /// Constant true, the same in all seven classes; assigning to it has no effect.
        /// </summary>
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Namespace plus file name, for example "VelroVo.Reports" + "." +
        /// "rptPickingTicketUPSConnect.rpt"; the prefix has to follow the namespace if either one
        /// is renamed.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "VelroVo.Reports.rptPickingTicketUPSConnect.rpt";
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Same pattern as the class above, and only the two strings differ; a new layout is added by
    /// copying a class and changing both strings together.
    /// </summary>
    public class rptPickingTicketUPSTDirect : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                return "rptPickingTicketUPSTDirect.rpt";
            }
            set
            {
            }
        }

        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                return "VelroVo.Reports.rptPickingTicketUPSTDirect.rpt";
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// As above, the short name and the full name must name the same .rpt file.
    /// </summary>
    public class rptPickingTicketWorldShip : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                return "rptPickingTicketWorldShip.rpt";
            }
            set
            {
            }
        }

        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                return "VelroVo.Reports.rptPickingTicketWorldShip.rpt";
            }
            set
            {
            }
        }
    }

    public class rptPickingTicketWSTradeDirect : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                return "rptPickingTicketWSTradeDirect.rpt";
            }
            set
            {
            }
        }

        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                return "VelroVo.Reports.rptPickingTicketWSTradeDirect.rpt";
            }
            set
            {
            }
        }
    }

    public class rptPickingTicketFedEx : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                return "rptPickingTicketFedEx.rpt";
            }
            set
            {
            }
        }

        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                return "VelroVo.Reports.rptPickingTicketFedEx.rpt";
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Same three overrides; the file-name part of both strings must stay identical.
    /// </summary>
    public class rptPickingTicketLTL : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                return "rptPickingTicketLTL.rpt";
            }
            set
            {
            }
        }

        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                return "VelroVo.Reports.rptPickingTicketLTL.rpt";
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Follows the same pattern, but its names lack the rptPickingTicket prefix that the six
    /// classes above share.
    /// </summary>
    public class rptExpToAR : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                return "rptExpToAR.rpt";
            }
            set
            {
            }
        }

        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                // This string must match the embedded report's resource name, or the report cannot
                // be found when it is loaded.
                return "VelroVo.Reports.rptExpToAR.rpt";
            }
            set
            {
            }
        }
    }}

