 using System;
using SeldaNix.Protocol.Exceptions;
using SeldaNix.Protocol.Utilities;

namespace SeldaNix.Protocol.Builders
{
    public class LayoutProtocolBuilder
    {
        #region Constants

        private const string ProtocolCommand = "seldador://layout";

        #endregion

        #region Constructors

        #endregion

        #region Properties

        private string layout;

        #endregion

        #region Methods

        public void SetLayout(string value)
        {
            this.layout = value ?? string.Empty;
        }
        public LayoutProtocolBuilder WithLayout(string value)
        {
            SetLayout( value );
            return this;
        }
        public Uri Build()
        {
            return Build( true );
        }
        public Uri Build(bool withSecurityContext)
        {
            return Build( withSecurityContext, -1 );
        }
        public Uri Build(bool withSecurityContext, int timeoutInSeconds)
        {
            try
            {
                var url = $"{ProtocolCommand}/{layout}";
                // AddSecurityContext gets the timeout only when withSecurityContext is true; a
                // false value parses the bare URL.
                return new Uri( withSecurityContext ? url.AddSecurityContext( timeoutInSeconds ) : url );
            }
            catch(Exception ex)
            {
                // Wraps every failure, such as an invalid Uri string, in
                // CustomProtocolBuilderException with the cause as the inner exception.
                throw new CustomProtocolBuilderException( "Failed to build the command protocol url", ex );
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Layout names such as "signin" are placed into the URL unchanged, with no escaping by
        /// this class.
        /// </summary>
        public static Uri GetSigninProtocol(int timeout = 30)
        {
            return new LayoutProtocolBuilder()
                .WithLayout( "signin" )
                .Build( true, timeout );
        }
        public static Uri GetGuestProtocol(int timeout = 30)
        {
            return new LayoutProtocolBuilder()
                .WithLayout( "guest" )
                .Build( true, timeout );
        }
        public static Uri GetDashboardProtocol(int timeout = 30)
        {
            return new LayoutProtocolBuilder()
                .WithLayout( "dashboard" )
                .Build( true, timeout );
        }
        public static Uri GetGuestShareScreenProtocol(int timeout = 30)
        {
            return new LayoutProtocolBuilder()
                .WithLayout( "guest_share_screen" )
                .Build( true, timeout );
        }
        public static Uri GetDashboardShareScreenProtocol(int timeout = 30)
        {
            return new LayoutProtocolBuilder()
                .WithLayout( "dashboard_share_screen" )
                .Build( true, timeout );
        }
        #endregion
    }
}
