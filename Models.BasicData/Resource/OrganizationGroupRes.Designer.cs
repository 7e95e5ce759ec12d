namespace Models.BasicData.Resource {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class OrganizationGroupRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal OrganizationGroupRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Models.BasicData.Resource.OrganizationGroupRes", typeof(OrganizationGroupRes).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Range from is required.
        /// </summary>
        public static string MsgRangeFromRequired => ResourceManager.GetString("MsgRangeFromRequired");
        
        /// <summary>
        ///   Looks up a localized string similar to Range from must be greater than zero.
        /// </summary>
        public static string MsgRangeFromValidate => ResourceManager.GetString("MsgRangeFromValidate");
        
        /// <summary>
        ///   Looks up a localized string similar to Range to is required.
        /// </summary>
        public static string MsgRangeToRequired => ResourceManager.GetString("MsgRangeToRequired");
        
        /// <summary>
        ///   Looks up a localized string similar to Range to must be greater than zero.
        /// </summary>
        public static string MsgRangeToValidate => ResourceManager.GetString("MsgRangeToValidate");
    }
}
