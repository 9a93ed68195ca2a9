using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace TigerSwLoadUtils.Properties
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager resourceManager = new ResourceManager("TigerSwLoadUtils.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = resourceManager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap clear
        {
            get
            {
                object obj = ResourceManager.GetObject("clear", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap DebugLogEventImage
        {
            get
            {
                object obj = ResourceManager.GetObject("DebugLogEventImage", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap ErrorLogEventImage
        {
            get
            {
                object obj = ResourceManager.GetObject("ErrorLogEventImage", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap exit
        {
            get
            {
                object obj = ResourceManager.GetObject("exit", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap FatalLogEventImage
        {
            get
            {
                object obj = ResourceManager.GetObject("FatalLogEventImage", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap ftp_console
        {
            get
            {
                object obj = ResourceManager.GetObject("ftp_console", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap info
        {
            get
            {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap InfoLogEventImage
        {
            get
            {
                object obj = ResourceManager.GetObject("InfoLogEventImage", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap invalid
        {
            get
            {
                object obj = ResourceManager.GetObject("invalid", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap LogEventView
        {
            get
            {
                object obj = ResourceManager.GetObject("LogEventView", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Icon LogEventView1
        {
            get
            {
                object obj = ResourceManager.GetObject("LogEventView1", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Bitmap Notes
        {
            get
            {
                object obj = ResourceManager.GetObject("Notes", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Icon Notes1
        {
            get
            {
                object obj = ResourceManager.GetObject("Notes1", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Bitmap open
        {
            get
            {
                object obj = ResourceManager.GetObject("open", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Icon OrderCodeView
        {
            get
            {
                object obj = ResourceManager.GetObject("OrderCodeView", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Bitmap RuleView
        {
            get
            {
                object obj = ResourceManager.GetObject("RuleView", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Icon RuleView1
        {
            get
            {
                object obj = ResourceManager.GetObject("RuleView1", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Bitmap save
        {
            get
            {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Icon SelectIP
        {
            get
            {
                object obj = ResourceManager.GetObject("SelectIP", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Bitmap SendEmail
        {
            get
            {
                object obj = ResourceManager.GetObject("SendEmail", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Icon TAU
        {
            get
            {
                object obj = ResourceManager.GetObject("TAU", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Icon TextEditor
        {
            get
            {
                object obj = ResourceManager.GetObject("TextEditor", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Bitmap unidentified
        {
            get
            {
                object obj = ResourceManager.GetObject("unidentified", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Update
        {
            get
            {
                object obj = ResourceManager.GetObject("Update", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap valid
        {
            get
            {
                object obj = ResourceManager.GetObject("valid", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap wait_anim
        {
            get
            {
                object obj = ResourceManager.GetObject("wait_anim", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap wait_bg
        {
            get
            {
                object obj = ResourceManager.GetObject("wait_bg", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap WarningLogEventImage
        {
            get
            {
                object obj = ResourceManager.GetObject("WarningLogEventImage", resourceCulture);
                return (Bitmap)obj;
            }
        }
    }
}
