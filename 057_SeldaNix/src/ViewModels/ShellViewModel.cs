/*
 * Drives whether the splash screen shows over the React Native content. The splash starts visible,
 * hides when the host reports content loaded, and shows again on unload. Changes are moved onto
 * the dispatcher thread when needed, and each set raises PropertyChanged so bindings update.
 */
namespace SeldaNix.ViewModels
{
  using System;
  using System.ComponentModel;
	using SeldaNix.ApplicationCore.Interfaces;
	using SeldaNix.ReactExtensions;

	public sealed class ShellViewModel : INotifyPropertyChanged
	{
		private IApplicationManager ApplicationManager { get; }

		public ShellViewModel(IApplicationManager applicationManager, ReactNativeHost reactNativeHost)
		{
			ApplicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Failed to create shell view model");
			ReactNativeHost = reactNativeHost ?? throw new ArgumentNullException(nameof(reactNativeHost), "Failed to create shell view model");
			SubscribeToReactNativeHostEvents();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string info)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
		}

		public ReactNativeHost ReactNativeHost { get; }

		private bool isSplashVisible = true;


		public bool SplashVisibility
		{
			get => isSplashVisible;
			// Raises the event even when the value is unchanged.
			set { isSplashVisible = value; NotifyPropertyChanged("SplashVisibility"); }
		}

		private void SubscribeToReactNativeHostEvents()
		{
			// Removing the handlers first keeps a repeated subscribe from attaching each handler
			// twice.
			UnsubscribeFromReactNativeHostEvents();
			ReactNativeHost.ReactContentLoaded += OnReactContentLoaded;
			ReactNativeHost.ReactContentUnloaded += OnReactContentUnloaded;
		}

		private void UnsubscribeFromReactNativeHostEvents()
		{
			if (ReactNativeHost == null)
				return;

			ReactNativeHost.ReactContentLoaded -= OnReactContentLoaded;
			ReactNativeHost.ReactContentUnloaded -= OnReactContentUnloaded;
		}

		private void OnReactContentLoaded(object sender, EventArgs e)
		{
			SetSplashVisibility(false);
		}

		private void OnReactContentUnloaded(object sender, EventArgs e)
		{
			SetSplashVisibility(true);
		}

		private void SetSplashVisibility(bool value)
		{
			// Without a dispatcher the change is dropped and the splash keeps its current state.
			if (ApplicationManager.Dispatcher != null)
			{
				if (ApplicationManager.Dispatcher.HasThreadAccess)
				{
					SplashVisibilityInternal(value);
				}
				else
				{
					// Called from a thread without dispatcher access, so the property is set on
					// the dispatcher's thread, where bound UI must be updated.
					ApplicationManager.Dispatcher.Run(() => SplashVisibilityInternal(value));
				}
			}
		}

		private void SplashVisibilityInternal(bool valueInternal)
		{
			SplashVisibility = valueInternal;
		}
	}
}
