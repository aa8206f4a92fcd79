namespace SeldaNix.Detector.Properties {
    
    
    /// <summary>
    ///   The detector's images, read from the Resources folder beside the executable.
    /// </summary>
    internal static class Images {
        
        private static global::System.Drawing.Bitmap imgBjLogo;
        
        internal static global::System.Drawing.Bitmap img_bj_logo {
            get {
                return imgBjLogo ?? (imgBjLogo = new global::System.Drawing.Bitmap(global::System.IO.Path.Combine(
                    global::System.IO.Path.GetDirectoryName(typeof(Images).Assembly.Location), "Resources", "img_bj_logo.png")));
            }
        }
    }
}
