using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace VelroVo.Properties
{
    /// <summary>
    /// The program's images (Resources.resx), looked up by name.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("VelroVo.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap AddNew
        {
            get { return (Bitmap)ResourceManager.GetObject("AddNew", resourceCulture); }
        }

        internal static Bitmap MoveFirst
        {
            get { return (Bitmap)ResourceManager.GetObject("MoveFirst", resourceCulture); }
        }

        internal static Bitmap MvPrev
        {
            get { return (Bitmap)ResourceManager.GetObject("MvPrev", resourceCulture); }
        }

        internal static Bitmap Mv_Next
        {
            get { return (Bitmap)ResourceManager.GetObject("Mv_Next", resourceCulture); }
        }

        internal static Bitmap MoveLast
        {
            get { return (Bitmap)ResourceManager.GetObject("MoveLast", resourceCulture); }
        }

        internal static Bitmap Save
        {
            get { return (Bitmap)ResourceManager.GetObject("Save", resourceCulture); }
        }

        internal static Bitmap Delete
        {
            get { return (Bitmap)ResourceManager.GetObject("Delete", resourceCulture); }
        }
    }
}
