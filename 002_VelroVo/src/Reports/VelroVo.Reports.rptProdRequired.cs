/*
 * Wraps a Crystal Reports report, named by an embedded resource, so the report engine can create
 * and cache it. CachedrptProdRequired implements ICachedReport: CreateReport builds a fresh
 * rptProdRequired and hands it this component's Site. The three cache properties return fixed
 * values and ignore assignment. rptProdRequired names its resource and exposes the first five
 * sections of its definition by index.
 */
namespace VelroVo.Reports
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using VelroVo.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;

    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedrptProdRequired : Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedrptProdRequired()
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                // The engine's default timeout constant is returned, and the empty setter drops
                // any assigned value, so the timeout can't be changed per instance.
                return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual bool IsCacheable
        {
            get
            {
                // Every instance reports itself cacheable; assigning false has no effect.
                return true;
            }
            set
            {
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                // Fixed at false, so database logon info is not shared between instances; the
                // setter ignores input.
                return false;
            }
            set
            {
            }
        }

        public virtual ReportDocument CreateReport()
        {
            // Each call builds a new report object rather than reusing one.
            rptProdRequired rpt = new rptProdRequired();
            // The new report shares this component's Site, placing it in the same container.
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The key is null for every request, so it never varies with the request.
            string key = null;
            return key;
        }
    }
    public class rptProdRequired : ReportClass
    {
        public rptProdRequired()
        {
        }

        public override string ResourceName
        {
            get
            {
                return "rptProdRequired.rpt";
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
                // This value is the namespace plus ResourceName; change both together.
                return "VelroVo.Reports.rptProdRequired.rpt";
            }
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section1
        {
            get
            {
                // Sections are looked up by position on every read. An index past the definition's
                // section count throws, so Section1 to Section5 assume at least five sections.
                return this.ReportDefinition.Sections[0];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section2
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section5
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }
    }
}
