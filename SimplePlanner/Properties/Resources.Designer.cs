namespace SimplePlanner.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SimplePlanner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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
        internal static string acadsem
        {
            get
            {
                return ResourceManager.GetString("acadsem", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap ntu_logo2
        {
            get
            {
                object obj = ResourceManager.GetObject("ntu_logo2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string RegexGetIndexCodeFromHtml
        {
            get
            {
                return ResourceManager.GetString("RegexGetIndexCodeFromHtml", resourceCulture);
            }
        }
        internal static string RegexGetIndexesHtmlFromSubjectHtml
        {
            get
            {
                return ResourceManager.GetString("RegexGetIndexesHtmlFromSubjectHtml", resourceCulture);
            }
        }
        internal static string RegexGetPeriodFromHtml
        {
            get
            {
                return ResourceManager.GetString("RegexGetPeriodFromHtml", resourceCulture);
            }
        }
        internal static string RegexGetPeriodsHtmlFromIndexHtml
        {
            get
            {
                return ResourceManager.GetString("RegexGetPeriodsHtmlFromIndexHtml", resourceCulture);
            }
        }
        internal static string RegexGetSubjectNameFromHtml
        {
            get
            {
                return ResourceManager.GetString("RegexGetSubjectNameFromHtml", resourceCulture);
            }
        }
        internal static string RegexGetSubjectsHtmlFromHtml
        {
            get
            {
                return ResourceManager.GetString("RegexGetSubjectsHtmlFromHtml", resourceCulture);
            }
        }
        internal static string scheduleSelectUriString
        {
            get
            {
                return ResourceManager.GetString("scheduleSelectUriString", resourceCulture);
            }
        }
        internal static string scheduleUriString
        {
            get
            {
                return ResourceManager.GetString("scheduleUriString", resourceCulture);
            }
        }
        internal static string TEXT_HTML_UTF8
        {
            get
            {
                return ResourceManager.GetString("TEXT_HTML_UTF8", resourceCulture);
            }
        }
        internal static string URL_ENCODED
        {
            get
            {
                return ResourceManager.GetString("URL_ENCODED", resourceCulture);
            }
        }
        internal static string USER_AGENT
        {
            get
            {
                return ResourceManager.GetString("USER_AGENT", resourceCulture);
            }
        }
    }
}
