using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SeldaNix.MediaClient.Protocol.Events;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using SeldaNix.MediaClient.Server.ViewModels;

namespace SeldaNix.MediaClient.Server.Views
{
    /// <summary>
    /// Main window, shown when the ShowMainWindow setting is on: lists the protocol records as
    /// they are added and completed.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(IProtocolRecordRepositoryService protocolRecordRepositoryService)
        {
            InitializeComponent();
            Title = Properties.Resources.MainWindow_Title;

            foreach (var record in protocolRecordRepositoryService.RecordList)
            {
                Records.Add(new ProtocolRecordViewModel(record));
            }

            // The repository raises its events on the protocol threads.
            protocolRecordRepositoryService.Added += (sender, e) =>
                Dispatcher.InvokeAsync(() => Records.Add(new ProtocolRecordViewModel(e.Record)));
            protocolRecordRepositoryService.Updated += OnRecordUpdated;
        }

        public ObservableCollection<ProtocolRecordViewModel> Records { get; } = new ObservableCollection<ProtocolRecordViewModel>();

        private void OnRecordUpdated(object sender, ProtocolRecordEventArgs e)
        {
            Dispatcher.InvokeAsync(() => Records.FirstOrDefault(r => r.Record == e.Record)?.Refresh());
        }
    }
}
