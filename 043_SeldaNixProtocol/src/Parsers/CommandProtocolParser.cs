using System;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling command related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://command/<command>[#<SecurityContext>]
    /// </remarks>
    public class CommandProtocolParser : SimpleProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="CommandProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="CommandProtocolParser"/>.</param>
        public CommandProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="CommandProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="CommandProtocolParser"/>.</param>
        public CommandProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ProtocolName => "command";

        /// <summary>
        /// Entries must be lowercase because contents are lowercased before lookup.
        /// </summary>
        static readonly string[] ContentsWhiteList = 
        {
            "showpreferences",
            "closeapp",
            "launchonly",
            "get_user_details",
            "gotoguestjoinpage"
        };

        /// <inheritdoc />
        public override string[] WhiteList => ContentsWhiteList;
    }
}
