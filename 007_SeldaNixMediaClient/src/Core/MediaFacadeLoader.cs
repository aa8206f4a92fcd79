using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Configuration;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaFacade.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Loads the media facade that the media client settings (or the MediaClient configuration
    /// section, when it overrides them) name: the default facade over the local media engine, or a
    /// custom one from the assembly of a configured provider, through its
    /// SeldaNix.MediaFacade.MediaFacadeFactory.
    /// </summary>
    public class MediaFacadeLoader : IMediaFacadeLoader
    {
        #region Constants

        /// <summary>
        /// The default facade: the local media engine's facade.
        /// </summary>
        public const string DefaultMediaFacadeTypeName = "SeldaNix.MediaFacade.Core.DefaultMediaFacade, SeldaNix.MediaFacade.Core";

        /// <summary>
        /// The factory type a custom facade assembly exports.
        /// </summary>
        public const string MediaFacadeFactoryTypeName = "SeldaNix.MediaFacade.MediaFacadeFactory";

        #endregion

        #region Private Fields

        private readonly ILoggerFacade loggerFacade;
        private readonly ILogger logger;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the loader.
        /// </summary>
        /// <param name="loggerFacade">Logger facade handed on to the facade.</param>
        public MediaFacadeLoader(ILoggerFacade loggerFacade)
        {
            this.loggerFacade = loggerFacade;
            logger = new LazyLogger<MediaFacadeLoader>(loggerFacade);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads and initializes the media facade the settings name.
        /// </summary>
        /// <param name="settings">Media client settings.</param>
        /// <returns>The initialized media facade.</returns>
        /// <exception cref="MediaFacadeLoadException">The facade could not be loaded and no fallback is allowed.</exception>
        public async Task<IMediaFacade> LoadAsync(MediaClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "Media client settings argument is required!");
            }

            var facadeSettings = settings.MediaFacadeSettings;
            if (MediaClientConfigurationSettings.OverrideMediaFacade)
            {
                facadeSettings.MediaFacadeType = MediaFacadeType.Custom;
                facadeSettings.MediaFacadeName = MediaClientConfigurationSettings.MediaFacadeName;
                facadeSettings.FallbackState = MediaClientConfigurationSettings.MediaFacadeFallbackOption;
                facadeSettings.WasOverriden = true;
            }

            IMediaFacade mediaFacade;
            if (facadeSettings.MediaFacadeType == MediaFacadeType.Custom)
            {
                try
                {
                    mediaFacade = CreateCustom(settings);
                }
                catch (Exception ex) when (facadeSettings.FallbackState != MediaFacadeFallbackOption.Disallow)
                {
                    logger.Warn($"Failed to load media facade [{facadeSettings.MediaFacadeName}] - Falling back to the default media facade - {ex.Message}");
                    facadeSettings.MediaFacadeType = MediaFacadeType.Default;
                    mediaFacade = CreateDefault(settings);
                }
                catch (Exception ex)
                {
                    throw new MediaFacadeLoadException($"Failed to load media facade [{facadeSettings.MediaFacadeName}]", facadeSettings, ex);
                }
            }
            else
            {
                mediaFacade = CreateDefault(settings);
            }

            await mediaFacade.InitializeAsync().ConfigureAwait(false);
            logger.Info($"Media facade [{facadeSettings.MediaFacadeType}:{facadeSettings.MediaFacadeName}] loaded");
            return mediaFacade;
        }

        #endregion

        #region Private Methods

        private IMediaFacade CreateDefault(MediaClientSettings settings)
        {
            var type = Type.GetType(DefaultMediaFacadeTypeName);
            if (type == null)
            {
                throw new MediaFacadeLoadException("The default media facade was not found", settings.MediaFacadeSettings);
            }

            return (IMediaFacade)Activator.CreateInstance(type, settings, loggerFacade);
        }

        private IMediaFacade CreateCustom(MediaClientSettings settings)
        {
            var name = settings.MediaFacadeSettings.MediaFacadeName;
            var provider = MediaClientConfigurationSettings.GetMediaFacade(name);
            var assemblyFile = provider?.ModuleInfo?.ModuleReference;
            if (string.IsNullOrWhiteSpace(assemblyFile))
            {
                throw new MediaFacadeLoadException($"Media facade [{name}] is not configured", settings.MediaFacadeSettings);
            }

            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyFile));
            var factoryType = assembly.GetType(MediaFacadeFactoryTypeName, true);
            var factory = (IMediaFacadeFactory)Activator.CreateInstance(factoryType);
            return factory.Create(settings, loggerFacade)
                ?? throw new MediaFacadeLoadException($"Media facade [{name}] factory created no facade", settings.MediaFacadeSettings);
        }

        #endregion
    }
}
