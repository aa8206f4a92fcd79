namespace SeldaNix.MediaClient.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security;
    using System.Diagnostics.CodeAnalysis;

    using SeldaNix.MediaClient.Facades;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Exceptions;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// Media Facade Factory
    /// Used to create media facade instances
    /// </summary>
    public class MediaFacadeFactory : IMediaFacadeFactory
    {
        /// <summary>
        /// Gets logger facade instance
        /// </summary>
        private ILoggerFacade LoggerFacade { get; }

        /// <summary>
        /// Gets logger instance
        /// </summary>
        private ILogger Logger { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public MediaFacadeFactory() { }

        /// <summary>
        /// Constructor
        /// Initializes class instance with logging facade provided
        /// </summary>
        /// <param name="loggerFacade">Logging Facade</param>
        public MediaFacadeFactory(ILoggerFacade loggerFacade)
        {
            // With the parameterless constructor, both properties stay null.
            LoggerFacade = loggerFacade;
            Logger = new LazyLogger<MediaFacadeFactory>(loggerFacade);
        }

        /// <summary>
        /// Creates instnace of media facade
        /// </summary>
        /// <returns>Instance of media facade</returns>
        public IMediaFacade Create()
        {
            return Create(new MediaClientSettings(), LoggerFacade);
        }

        /// <summary>
        /// Creates instnace of media facade
        /// </summary>
        /// <param name="settings">Facade Settings</param>
        /// <returns>Instance of media facade</returns>
        public IMediaFacade Create(MediaClientSettings settings)
        {
            return Create(settings, LoggerFacade);
        }

        /// <summary>
        /// Creates instnace of media facade
        /// </summary>
        /// <param name="settings">Facade Settings</param>
        /// <param name="loggerFacade">Logging Facade</param>
        /// <returns>Instance of media facade</returns>
        public IMediaFacade Create(MediaClientSettings settings, ILoggerFacade loggerFacade)
        {
            // A null settings argument gets fresh defaults. A non-null one is used as is, so the
            // CreateType reset below changes the caller's object.
            var mediaClientSettings = settings ?? new MediaClientSettings();

            if (mediaClientSettings.FacadeSettings == null)
            {
                mediaClientSettings.FacadeSettings = new MediaFacadeSettings();
            }

            // The loop runs at most twice. It tries the configured type once, and on any failure
            // switches to Default and retries. If Default itself fails, the exception is rethrown.
            while (true)
            {
                try
                {
                    switch (mediaClientSettings.FacadeSettings.CreateType)
                    {
                        case MediaFacadeCreateType.Default:
                            return CreateDefault(mediaClientSettings, loggerFacade);

                        case MediaFacadeCreateType.Assembly:
                            // Reflection errors from the loaded factory surface as exceptions here
                            // and trigger the fallback. A call that returns a non-facade object
                            // yields null instead and does not fall back.
                            return CreateFromAssembly(mediaClientSettings, loggerFacade);

                        case MediaFacadeCreateType.Directory:
                            // CreateFromDirectory always throws, so the Directory setting always
                            // ends up using the default facade.
                            return CreateFromDirectory(mediaClientSettings, loggerFacade);

                        default:
                            throw new InvalidOperationException("Invalid media facade provider type");
                    }
                }
                catch (Exception ex)
                {
                    // Lets verify if we are already using default
                    if (mediaClientSettings.FacadeSettings.CreateType == MediaFacadeCreateType.Default) 
                    {
                        // Let em know the bad news
                        Logger?.Error($"Failed to create media facade (default) - Aborting - {ex}");
                        // The rethrow keeps the original stack trace. Only the default path can
                        // end the loop with an exception.
                        throw;
                    }
                    // Default to creating from built in assembly default
                    mediaClientSettings.FacadeSettings.CreateType = MediaFacadeCreateType.Default;
                }
            }
        }

        /// <summary>
        /// Creates default media facade
        /// </summary>
        /// <param name="settings">Facade Settings</param>
        /// <param name="loggerFacade">Logging Facade</param>
        /// <returns>Instance of media facade</returns>
        private IMediaFacade CreateDefault(MediaClientSettings settings, ILoggerFacade loggerFacade)
        {
            Logger?.Info("Creating default media facade...");
            // The default facade receives the same settings and logger as any assembly-provided
            // one.
            return new FiberMediaFacade(settings, loggerFacade);
        }

        /// <summary>
        /// Creates media facade from assembly
        /// </summary>
        /// <param name="settings">Facade Settings</param>
        /// <param name="loggerFacade">Logging Facade</param>
        /// <returns>Instance of media facade</returns>
        private IMediaFacade CreateFromAssembly(MediaClientSettings settings, ILoggerFacade loggerFacade)
        {
            // Data is treated as an assembly name for Assembly.Load, not as a file path.
            Logger?.Info($"Creating media facade via assembly reference[{settings.FacadeSettings.Data}]...");
            
            // Lets validate the assembly (this is ok as the thros a specific exception).
            if (string.IsNullOrWhiteSpace(settings.FacadeSettings.Data) == true)
            {
                Logger?.Error("Failed to create media facade via assembly reference - No Assembly Specified");
                // This exception is also caught by Create, which then falls back to the default
                // facade.
                throw new MediaClientException("Failed to create media facade via assembly reference - No Assembly Specified");
            }

            // Load the assembly
            Assembly assembly = LoadAssembly(settings.FacadeSettings.Data);

            // Get the type of the factory from assembly
            Type typeFacadeFactory = assembly.GetType("MediaFacade.MediaFacadeFactory");

            // Missing media facade factory?
            if (typeFacadeFactory == null)
            {
                // The type is looked up by its exact full name "MediaFacade.MediaFacadeFactory",
                // which is case-sensitive and namespace-qualified.
                Logger?.Error("Failed to create media facade via assembly reference - MediaFacade.MediaFacadeFactory type was not found");
                throw new MediaClientException("Failed to create media facade via assembly reference - MediaFacade.MediaFacadeFactory type was not found");
            }

            // Lets get the method to do the create
            MethodInfo methodCreate = typeFacadeFactory.GetMethod(
                "Create",
                new Type[] {
                    typeof(MediaClientSettings),
                    typeof(ILoggerFacade)
                });

            // Verify the create method was found
            if (methodCreate == null)
            {
                // GetMethod matches only a public method named Create taking exactly
                // (MediaClientSettings, ILoggerFacade).
                Logger?.Error("Failed to create media facade via assembly reference - MediaFacade.MediaFacadeFactory.CreateMediaFacade method with required argument list was not found");
                throw new MediaClientException("Failed to create media facade via assembly reference - MediaFacade.MediaFacadeFactory.CreateMediaFacade method with required argument list was not found");
            }

            // Create an instance of the media facade factory
            object facadeFactoryInstance = Activator.CreateInstance(typeFacadeFactory);

            // Method Parameters
            object[] methodCreateArguments = new object[]
            {
                settings,
                loggerFacade
            };

            // Now call create to get the media facade
            return methodCreate.Invoke(facadeFactoryInstance, methodCreateArguments) as IMediaFacade;
           
        }

        /// <summary>
        /// Creates media facade from directory
        /// </summary>
        /// <param name="settings">Facade Settings</param>
        /// <param name="loggerFacade">Logging Facade</param>
        /// <returns>Instance of media facade</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "loggerFacade", Justification = "TBD")]
        private IMediaFacade CreateFromDirectory(MediaClientSettings settings, ILoggerFacade loggerFacade)
        {
            Logger?.Info($"Creating media facade via directory reference[{settings.FacadeSettings.Data}]...");
            throw new NotImplementedException("Create media facade from directory is not implemented yet");
        }

        /// <summary>
        /// Loads assembly from file
        /// </summary>
        /// <param name="assemblyName">Assembly name</param>
        /// <returns>Assembly instance</returns>
        private Assembly LoadAssembly(string assemblyName)
        {
            try
            {
                // Load the assembly
                return Assembly.Load(assemblyName);
            }
            catch (FileNotFoundException exFileNotFound)
            {
                // Assembly file was not found
                Logger?.Error("Failed to create media facade via assembly reference - Assembly not found");
                // Each load failure is wrapped in MediaClientException with the cause kept as the
                // inner exception. Create catches all of them and falls back.
                throw new MediaClientException("Failed to create media facade via assembly reference - Assembly not found", exFileNotFound);
            }
            catch (FileLoadException exFileLoad)
            {
                // Assembly file was found, but could not be loaded
                Logger?.Error("Failed to create media facade via assembly reference - Assembly failed to load");
                throw new MediaClientException("Failed to create media facade via assembly reference - Assembly failed to load", exFileLoad);
            }
            catch (BadImageFormatException exBadImageFormat)
            {
                // Assembly file is not valid (not an assembly)
                Logger?.Error("Failed to create media facade via assembly reference - Assembly format not compatiable");
                throw new MediaClientException("Failed to create media facade via assembly reference - Assembly format not compatible", exBadImageFormat);
            }
            catch (PathTooLongException exPathTooLong)
            {
                // Assembly path is too long
                Logger?.Error("Failed to create media facade via assembly reference - Bad assembly path");
                throw new MediaClientException("Failed to create media facade via assembly reference - Bad assembly path", exPathTooLong);
            }
            catch (SecurityException exSecurity)
            {
                // Security violation attempting to load the assembly
                Logger?.Error("Failed to create media facade via assembly reference - Assembly not accessible");
                throw new MediaClientException("Failed to create media facade via assembly reference - Assembly not accessible", exSecurity);
            }
            catch (Exception exInnerException)
            {
                // Some unknown exception during the loading
                Logger?.Error($"Failed to create media facade via assembly reference - {exInnerException}");
                // Anything not listed above is also wrapped, so callers only ever see
                // MediaClientException from this method.
                throw new MediaClientException("Failed to create media facade via assembly reference - Assembly not found", exInnerException);
            }
        }
    }
}
