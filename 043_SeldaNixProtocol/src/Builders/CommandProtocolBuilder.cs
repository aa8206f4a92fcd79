 using System;
using SeldaNix.Protocol.Exceptions;
using SeldaNix.Protocol.Utilities;

namespace SeldaNix.Protocol.Builders
{
    public class CommandProtocolBuilder
    {
        #region Constants

        private const string ProtocolCommand = "seldador://command";

        #endregion

        #region Constructors

        #endregion

        #region Properties

        private string command;

        #endregion

        #region Methods

        public void SetCommand(string value)
        {
            this.command = value ?? string.Empty;
        }
        public CommandProtocolBuilder WithCommand(string value)
        {
            SetCommand( value );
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
                var url = $"{ProtocolCommand}/{command}";
                // With the security context on, the plain URL and the timeout go through the
                // AddSecurityContext extension before parsing. Otherwise the plain string is
                // parsed as it is.
                return new Uri( withSecurityContext ? url.AddSecurityContext( timeoutInSeconds ) : url );
            }
            catch(Exception ex)
            {
                // Any failure, including a Uri parse error, reaches the caller as
                // CustomProtocolBuilderException, with the original exception kept as the inner
                // one.
                throw new CustomProtocolBuilderException( "Failed to build the command protocol url", ex );
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Callers can pass a different timeout. The security context is always requested here.
        /// </summary>
        public static Uri GetShowPreferencesProtocol(int timeout = 30)
        {
            return new CommandProtocolBuilder()
                .WithCommand( "showpreferences" )
                .Build( true, timeout );
        }
        public static Uri GetCloseAppProtocol(int timeout = 30)
        {
            return new CommandProtocolBuilder()
                .WithCommand( "closeapp" )
                .Build( true, timeout );
        }
        public static Uri GetLaunchOnlyProtocol(int timeout = 30)
        {
            return new CommandProtocolBuilder()
                .WithCommand( "launchonly" )
                .Build( true, timeout );
        }
        public static Uri GeGetUserDetailsProtocol(int timeout = 30)
        {
            return new CommandProtocolBuilder()
                .WithCommand( "get_user_details" )
                .Build( true, timeout );
        }
        public static Uri GetGotoGuestJoinPageProtocol(int timeout = 30)
        {
            return new CommandProtocolBuilder()
                .WithCommand( "gotoguestjoinpage" )
                .Build( true, timeout );
        }
        #endregion
    }
}
