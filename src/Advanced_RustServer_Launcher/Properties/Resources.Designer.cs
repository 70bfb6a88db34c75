namespace Advanced_RustServer_Launcher.Properties
{
    /// <summary>
    /// Strongly typed access to the images of Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Advanced_RustServer_Launcher.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap ARSL_75x75
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ARSL_75x75"))); }
        }

        internal static global::System.Drawing.Bitmap ARSL_150x150
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ARSL_150x150"))); }
        }
    }
}
