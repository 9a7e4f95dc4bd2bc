namespace BasicControls.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("BasicControls.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static global::System.Drawing.Bitmap _red_button_triangle
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_red_button_triangle", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap _red_button_triangle_dis
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_red_button_triangle_dis", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap _red_button_triangle_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_red_button_triangle_press", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap button_triangle
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("button_triangle", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap button_triangle_dis
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("button_triangle_dis", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap button_triangle_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("button_triangle_press", resourceCulture); }
        }

        public static string String_HCL { get { return ResourceManager.GetString("String_HCL", resourceCulture); } }
        public static string StringAnalogOutput { get { return ResourceManager.GetString("StringAnalogOutput", resourceCulture); } }
        public static string StringArcFlash { get { return ResourceManager.GetString("StringArcFlash", resourceCulture); } }
        public static string StringArrayCurveFastSlow { get { return ResourceManager.GetString("StringArrayCurveFastSlow", resourceCulture); } }
        public static string StringArrayCurveFastSlowNew { get { return ResourceManager.GetString("StringArrayCurveFastSlowNew", resourceCulture); } }
        public static string StringArrayCurveItems { get { return ResourceManager.GetString("StringArrayCurveItems", resourceCulture); } }
        public static string StringBM { get { return ResourceManager.GetString("StringBM", resourceCulture); } }
        public static string StringChangeAdmPwd { get { return ResourceManager.GetString("StringChangeAdmPwd", resourceCulture); } }
        public static string StringCloseBlock { get { return ResourceManager.GetString("StringCloseBlock", resourceCulture); } }
        public static string StringComboEmptyValueError { get { return ResourceManager.GetString("StringComboEmptyValueError", resourceCulture); } }
        public static string StringErrorAccessFile { get { return ResourceManager.GetString("StringErrorAccessFile", resourceCulture); } }
        public static string StringErrorEncountered { get { return ResourceManager.GetString("StringErrorEncountered", resourceCulture); } }
        public static string StringErrorLoadSpsXML { get { return ResourceManager.GetString("StringErrorLoadSpsXML", resourceCulture); } }
        public static string StringExportFailed { get { return ResourceManager.GetString("StringExportFailed", resourceCulture); } }
        public static string StringExportSetpoints { get { return ResourceManager.GetString("StringExportSetpoints", resourceCulture); } }
        public static string StringF_CLP { get { return ResourceManager.GetString("StringF_CLP", resourceCulture); } }
        public static string StringF_HLT { get { return ResourceManager.GetString("StringF_HLT", resourceCulture); } }
        public static string StringF_PSM { get { return ResourceManager.GetString("StringF_PSM", resourceCulture); } }
        public static string StringF_Restore { get { return ResourceManager.GetString("StringF_Restore", resourceCulture); } }
        public static string StringF_TCCM { get { return ResourceManager.GetString("StringF_TCCM", resourceCulture); } }
        public static string StringF25 { get { return ResourceManager.GetString("StringF25", resourceCulture); } }
        public static string StringF27 { get { return ResourceManager.GetString("StringF27", resourceCulture); } }
        public static string StringF27BSVS { get { return ResourceManager.GetString("StringF27BSVS", resourceCulture); } }
        public static string StringF27PP { get { return ResourceManager.GetString("StringF27PP", resourceCulture); } }
        public static string StringF27Vx { get { return ResourceManager.GetString("StringF27Vx", resourceCulture); } }
        public static string StringF27VzS { get { return ResourceManager.GetString("StringF27VzS", resourceCulture); } }
        public static string StringF32 { get { return ResourceManager.GetString("StringF32", resourceCulture); } }
        public static string StringF40 { get { return ResourceManager.GetString("StringF40", resourceCulture); } }
        public static string StringF40VC { get { return ResourceManager.GetString("StringF40VC", resourceCulture); } }
        public static string StringF46BC { get { return ResourceManager.GetString("StringF46BC", resourceCulture); } }
        public static string StringF46DT { get { return ResourceManager.GetString("StringF46DT", resourceCulture); } }
        public static string StringF46DTsh { get { return ResourceManager.GetString("StringF46DTsh", resourceCulture); } }
        public static string StringF46IT { get { return ResourceManager.GetString("StringF46IT", resourceCulture); } }
        public static string StringF46ITsh { get { return ResourceManager.GetString("StringF46ITsh", resourceCulture); } }
        public static string StringF47 { get { return ResourceManager.GetString("StringF47", resourceCulture); } }
        public static string StringF50BF { get { return ResourceManager.GetString("StringF50BF", resourceCulture); } }
        public static string StringF50G { get { return ResourceManager.GetString("StringF50G", resourceCulture); } }
        public static string StringF50GS { get { return ResourceManager.GetString("StringF50GS", resourceCulture); } }
        public static string StringF50Gsh { get { return ResourceManager.GetString("StringF50Gsh", resourceCulture); } }
        public static string StringF50GSsh { get { return ResourceManager.GetString("StringF50GSsh", resourceCulture); } }
        public static string StringF50HCL { get { return ResourceManager.GetString("StringF50HCL", resourceCulture); } }
        public static string StringF50N { get { return ResourceManager.GetString("StringF50N", resourceCulture); } }
        public static string StringF50Nsh { get { return ResourceManager.GetString("StringF50Nsh", resourceCulture); } }
        public static string StringF50P { get { return ResourceManager.GetString("StringF50P", resourceCulture); } }
        public static string StringF50Psh { get { return ResourceManager.GetString("StringF50Psh", resourceCulture); } }
        public static string StringF51G { get { return ResourceManager.GetString("StringF51G", resourceCulture); } }
        public static string StringF51GS { get { return ResourceManager.GetString("StringF51GS", resourceCulture); } }
        public static string StringF51GSsh { get { return ResourceManager.GetString("StringF51GSsh", resourceCulture); } }
        public static string StringF51N { get { return ResourceManager.GetString("StringF51N", resourceCulture); } }
        public static string StringF51P { get { return ResourceManager.GetString("StringF51P", resourceCulture); } }
        public static string StringF59 { get { return ResourceManager.GetString("StringF59", resourceCulture); } }
        public static string StringF59I { get { return ResourceManager.GetString("StringF59I", resourceCulture); } }
        public static string StringF59N { get { return ResourceManager.GetString("StringF59N", resourceCulture); } }
        public static string StringF59PP { get { return ResourceManager.GetString("StringF59PP", resourceCulture); } }
        public static string StringF59Vx { get { return ResourceManager.GetString("StringF59Vx", resourceCulture); } }
        public static string StringF59VzS { get { return ResourceManager.GetString("StringF59VzS", resourceCulture); } }
        public static string StringF60FL { get { return ResourceManager.GetString("StringF60FL", resourceCulture); } }
        public static string StringF67G { get { return ResourceManager.GetString("StringF67G", resourceCulture); } }
        public static string StringF67GS { get { return ResourceManager.GetString("StringF67GS", resourceCulture); } }
        public static string StringF67GSsh { get { return ResourceManager.GetString("StringF67GSsh", resourceCulture); } }
        public static string StringF67N { get { return ResourceManager.GetString("StringF67N", resourceCulture); } }
        public static string StringF67P { get { return ResourceManager.GetString("StringF67P", resourceCulture); } }
        public static string StringF67Q { get { return ResourceManager.GetString("StringF67Q", resourceCulture); } }
        public static string StringF67Qsh { get { return ResourceManager.GetString("StringF67Qsh", resourceCulture); } }
        public static string StringF79 { get { return ResourceManager.GetString("StringF79", resourceCulture); } }
        public static string StringF79_Autorestore { get { return ResourceManager.GetString("StringF79_Autorestore", resourceCulture); } }
        public static string StringF79L { get { return ResourceManager.GetString("StringF79L", resourceCulture); } }
        public static string StringF79Lockout { get { return ResourceManager.GetString("StringF79Lockout", resourceCulture); } }
        public static string StringF79Seq { get { return ResourceManager.GetString("StringF79Seq", resourceCulture); } }
        public static string StringF81 { get { return ResourceManager.GetString("StringF81", resourceCulture); } }
        public static string StringF81R { get { return ResourceManager.GetString("StringF81R", resourceCulture); } }
        public static string StringFHCA { get { return ResourceManager.GetString("StringFHCA", resourceCulture); } }
        public static string StringFileIsTooLarge { get { return ResourceManager.GetString("StringFileIsTooLarge", resourceCulture); } }
        public static string StringFLCP { get { return ResourceManager.GetString("StringFLCP", resourceCulture); } }
        public static string StringFLOS { get { return ResourceManager.GetString("StringFLOS", resourceCulture); } }
        public static string StringGlobalLogic { get { return ResourceManager.GetString("StringGlobalLogic", resourceCulture); } }
        public static string StringIHR { get { return ResourceManager.GetString("StringIHR", resourceCulture); } }
        public static string StringInformation { get { return ResourceManager.GetString("StringInformation", resourceCulture); } }
        public static string StringInsAreNotSelectable { get { return ResourceManager.GetString("StringInsAreNotSelectable", resourceCulture); } }
        public static string StringIPS { get { return ResourceManager.GetString("StringIPS", resourceCulture); } }
        public static string StringLatestVersionBeUsed { get { return ResourceManager.GetString("StringLatestVersionBeUsed", resourceCulture); } }
        public static string StringLEL { get { return ResourceManager.GetString("StringLEL", resourceCulture); } }
        public static string StringLoopScheme { get { return ResourceManager.GetString("StringLoopScheme", resourceCulture); } }
        public static string StringNotAvailable { get { return ResourceManager.GetString("StringNotAvailable", resourceCulture); } }
        public static string StringNotUseDefPwd { get { return ResourceManager.GetString("StringNotUseDefPwd", resourceCulture); } }
        public static string StringOperationCanceled { get { return ResourceManager.GetString("StringOperationCanceled", resourceCulture); } }
        public static string StringPasswordChanged { get { return ResourceManager.GetString("StringPasswordChanged", resourceCulture); } }
        public static string StringPrepareLedFiles { get { return ResourceManager.GetString("StringPrepareLedFiles", resourceCulture); } }
        public static string StringSectionalizer { get { return ResourceManager.GetString("StringSectionalizer", resourceCulture); } }
        public static string StringSetpoinsExportedTo { get { return ResourceManager.GetString("StringSetpoinsExportedTo", resourceCulture); } }
        public static string StringSetupIsCorupted { get { return ResourceManager.GetString("StringSetupIsCorupted", resourceCulture); } }
        public static string StringSGI { get { return ResourceManager.GetString("StringSGI", resourceCulture); } }
        public static string StringTHD { get { return ResourceManager.GetString("StringTHD", resourceCulture); } }
        public static string StringUpdatingTheFile { get { return ResourceManager.GetString("StringUpdatingTheFile", resourceCulture); } }
        public static string StringWrongFileSize { get { return ResourceManager.GetString("StringWrongFileSize", resourceCulture); } }
    }
}
