namespace BasicControls.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("BasicControls.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Icon IconWarning
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("IconWarning", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap ImageQuestion
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageQuestion", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap ImageWarning_1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageWarning_1", resourceCulture); }
        }
    }
}
