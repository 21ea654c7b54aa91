namespace TalnoZa.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    resourceMan = new global::System.Resources.ResourceManager("TalnoZa.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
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

        public static string LoginView_____LET_THE_FLUX_BEGIN
        {
            get
            {
                return ResourceManager.GetString("LoginView_____LET_THE_FLUX_BEGIN", resourceCulture);
            }
        }

        public static string LoginView_____Password
        {
            get
            {
                return ResourceManager.GetString("LoginView_____Password", resourceCulture);
            }
        }

        public static string LoginView_____RIDE_THE_WAVE
        {
            get
            {
                return ResourceManager.GetString("LoginView_____RIDE_THE_WAVE", resourceCulture);
            }
        }

        public static string LoginView_____Sign_In
        {
            get
            {
                return ResourceManager.GetString("LoginView_____Sign_In", resourceCulture);
            }
        }

        public static string LoginView_____User_Name
        {
            get
            {
                return ResourceManager.GetString("LoginView_____User_Name", resourceCulture);
            }
        }

        public static string LoginViewModel_Name_XF_e__Login
        {
            get
            {
                return ResourceManager.GetString("LoginViewModel_Name_XF_e__Login", resourceCulture);
            }
        }

        public static string MainApplicationViewModel_Name_Main
        {
            get
            {
                return ResourceManager.GetString("MainApplicationViewModel_Name_Main", resourceCulture);
            }
        }

        public static string ShellViewModel_Title_XF_e__
        {
            get
            {
                return ResourceManager.GetString("ShellViewModel_Title_XF_e__", resourceCulture);
            }
        }
    }
}
