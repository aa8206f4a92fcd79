// Stand-in for EvrEngine.WPF (the Spaces engine): the engine's view. Plain: shows nothing; binding an
// adapter starts it when its settings say so, and the tab buttons report the tab the engine shows.
using System.Windows;
using System.Windows.Controls;
using EvrEngine.WPF.Core;
using Newtonsoft.Json.Linq;

namespace EvrEngine.WPF.Controls
{
    public class EvrEngineHome : UserControl
    {
        private EvrEngineAdapter engineAdapter;

        public EvrEngineAdapter EngineAdapter
        {
            get => engineAdapter;
            set
            {
                engineAdapter = value;
                if (value != null && value.EngineSettings.AutoStartOnBind)
                {
                    value.Start();
                }
            }
        }

        public bool IsTabControlColumnVisible { get; private set; } = true;

        public void SetTabControlColumnVisible(bool visible) => IsTabControlColumnVisible = visible;

        public void SettingsClick(object sender, RoutedEventArgs e) => ShowTab("Settings");

        public void SpacesClick(object sender, RoutedEventArgs e) => ShowTab("Spaces");

        public void ChatClick(object sender, RoutedEventArgs e) => ShowTab("Chat");

        private void ShowTab(string name)
        {
            engineAdapter?.RaiseEvent(EvrEngineAdapterTypes.AdapterEventType.TabActivatedEvent, new JObject { ["name"] = name });
        }
    }
}
