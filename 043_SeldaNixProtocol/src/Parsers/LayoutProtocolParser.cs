using System;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling layout related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://layout/screenname
    /// </remarks>
    public class LayoutProtocolParser : SimpleProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="LayoutProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="LayoutProtocolParser"/>.</param>
        public LayoutProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="LayoutProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="LayoutProtocolParser"/>.</param>
        public LayoutProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ProtocolName => "layout";

        /// <summary>
        /// Entries must be lowercase because contents are lowercased before lookup.
        /// </summary>
        static readonly string[] ContentsWhiteList = 
        {
            "signin",
            "guest",
            "dashboard",
            "guest_share_screen",
            "dashboard_share_screen"
        };

        /// <inheritdoc />
        public override string[] WhiteList => ContentsWhiteList;
    }
}
