using SeldaNix.MediaClient.Commands;
using SeldaNix.MediaClient.DTOs;

using Prism.Events;

using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
	/// <summary>
	/// Exposes methods to manage a SeldaNix MediaClient. MediaClient methods are completed on background threads.
	/// However, UI events raised by the MediaClient are performed on the main Application's Dispatcher thread.
	/// Events raised by the service are performed on the thread invoking the action on the service if the action
	/// was blocking. Non-blocking actions will invoke the service's events on non-UI threads.
	/// </summary>
	public interface IMediaClientService
	{
        /// <summary>
        /// Raised after CreateMediaClientAsync has built a client.
        /// </summary>
        event EventHandler MediaClientCreatedEvent;
		event EventHandler MediaClientInitializedEvent;
		event EventHandler MediaClientDeinitializingEvent;
		event EventHandler MediaClientDestroyingEvent;
		event EventHandler MediaClientDestroyedEvent;

		/// <summary>
		/// Null while no client is created; check IsMediaClientAvailable before use.
		/// </summary>
		IMediaClient MediaClient { get; }
		bool IsMediaClientAvailable { get; }

		/// <summary>
		/// Creates a new <see cref="IMediaClient"/> instance on a background thread.
		/// If a MediaClient is already created, this call will fail.
		/// </summary>
		/// <param name="mediaClientSettings">Settings used to create a new <see cref="IMediaClient"/></param>
		Task<IResult> CreateMediaClientAsync( MediaClientSettings mediaClientSettings );

		/// <summary>
		/// Synchronously destroys the <see cref="IMediaClient"/> instance. If client is already deinitialized or never initialized,
		/// service next calls DeinitializeAsync synchronously.
		/// If no MediaClient is currently created, this call does nothing
		/// and returns false as a property of the returned <see cref="IResult"/> object.
		/// </summary>
		IResult DestroyMediaClient();

		/// <summary>
		/// Destroys the <see cref="IMediaClient"/> instance on a background thread.
		/// If client is already deinitialized or never initialized, service next calls DeinitializeAsync.
		/// If no MediaClient is currently created, this call does nothing
		/// and returns false as a property of the returned <see cref="Task{IResult}"/> object.
		/// </summary>
		Task<IResult> DestroyMediaClientAsync();

		/// <summary>
		/// Asynchronously initializes the service with settings provided.
		/// </summary>
		Task<IResult> InitializeAsync(MediaClientInitializationSettings settings);

		/// <summary>
		/// Asynchronously deinitializes the service.
		/// </summary>
		Task<IResult> DeinitializeAsync();

		/// <summary>
		/// Invokes a command with void type on a background thread and returns the result.
		/// </summary>
		/// <typeparam name="TCommand">Command type to instantiate and invoke.</typeparam>
		/// <returns>Returns result of invoking the command</returns>
		Task<IResult> InvokeCommandAsync<TCommand>()
			where TCommand : MediaClientAsyncCommand;

		/// <summary>
		/// Invokes a command with void type having one argument on a background thread and returns the result.
		/// </summary>
		/// <typeparam name="TCommand">Command type to instantiate and invoke.</typeparam>
		/// <typeparam name="TArg1">Command's method argument type</typeparam>
		/// <param name="arg1">Command's method argument value</param>
		/// <returns>Returns result of invoking the command</returns>
		Task<IResult> InvokeCommandAsync<TCommand, TArg1>(TArg1 arg1)
			where TCommand : MediaClientAsyncCommand;

		/// <summary>
		/// Invokes a command with void type having two arguments on a background thread and returns the result.
		/// </summary>
		/// <typeparam name="TCommand">Command type to instantiate and invoke.</typeparam>
		/// <typeparam name="TArg1">Command's method argument type</typeparam>
		/// <typeparam name="TArg2">Command's method second argument type</typeparam>
		/// <param name="arg1">Command's method argument value</param>
		/// <param name="arg2">Command's method second argument value</param>
		/// <returns>Returns result of invoking the command</returns>
		Task<IResult> InvokeCommandAsync<TCommand, TArg1, TArg2>(TArg1 arg1, TArg2 arg2)
			where TCommand : MediaClientAsyncCommand;

		/// <summary>
		/// Invokes a command returning certain type on a background thread and returns the result.
		/// </summary>
		/// <typeparam name="TCommand">Command type to instantiate and invoke.</typeparam>
		/// <typeparam name="TReturn">A command's complete result type</typeparam>
		/// <returns>Returns result of invoking the command</returns>
		Task<IResult<TReturn>> InvokeCommandWithReturnAsync<TCommand, TReturn>()
			where TCommand : MediaClientAsyncCommand<TReturn>;
		/// <summary>
		/// Invokes a command returning certain type on a background thread and returns the result.
		/// </summary>
		/// <typeparam name="TCommand">Command type to instantiate and invoke.</typeparam>
		/// <typeparam name="TReturn">A command's complete result type</typeparam>
		/// <typeparam name="TArg1">Command's method argument type</typeparam>
		/// <param name="arg1">Command's method argument value</param>
		/// <returns>Returns result of invoking the command</returns>
		Task<IResult<TReturn>> InvokeCommandWithReturnAsync<TCommand, TReturn, TArg1>(TArg1 arg1)
			where TCommand : MediaClientAsyncCommand<TReturn>;

		/// <summary>
		/// Invokes a command returning certain type on a background thread and returns the result.
		/// </summary>
		/// <typeparam name="TCommand">Command type to instantiate and invoke.</typeparam>
		/// <typeparam name="TReturn">A command's complete result type</typeparam>
		/// <typeparam name="TArg1">Command's method argument type</typeparam>
		/// <typeparam name="TArg2">Command's method second argument type</typeparam>
		/// <param name="arg1">Command's method argument value</param>
		/// <param name="arg2">Command's method second argument value</param>
		/// <returns>Returns result of invoking the command</returns>
		Task<IResult<TReturn>> InvokeCommandWithReturnAsync<TCommand, TReturn, TArg1, TArg2>(TArg1 arg1, TArg2 arg2)
			where TCommand : MediaClientAsyncCommand<TReturn>;
	}
}
