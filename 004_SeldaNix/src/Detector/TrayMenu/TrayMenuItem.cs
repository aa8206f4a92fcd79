using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// UI Item for Tray Menu Item
    /// </summary>
    public class TrayMenuItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        /// <summary>
        /// Header Text for the menu item
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Optional Menu Icon url for the TrayMenuItem
        /// </summary>
        public ImageSource Icon { get; set; }

        private ICommand command;

        /// <summary>
        /// For making the menu item non selectable. When it is false item won't be seleactable 
        /// </summary>
        private bool isEnabled = true;

        /// <summary>
        /// For List of Child Items
        /// </summary>
        private ObservableCollection<TrayMenuItem> items;

        /// <summary>
        /// For Passing CommandParameter to DelegateCommand.
        /// </summary>
        public string CommandParameter { get; set; }

        /// <summary>
        /// DelegateCommand for Click method
        /// </summary>
        public ICommand Command
        {
            get
            {
                // Created once and cached. CanExecute ignores its parameter and reads IsEnabled on
                // each query.
                return command ?? (command = new DelegateCommand<string>(OnMenuItemClick, x => IsEnabled));
            }
        }

        /// <summary>
        /// Only IsEnabled raises PropertyChanged, and it does so on every set, even if the value is
        /// unchanged. Header, Icon and CommandParameter raise nothing.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                this.isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// List of Child TrayMenuItems for a parent item
        /// </summary>
        public ObservableCollection<TrayMenuItem> Items
        {
            get
            {
                // Created on first read and kept, so Items never returns null. Reading HasChildren
                // also creates it.
                return items ?? (items = new ObservableCollection<TrayMenuItem>());
            }
        }


        /// <summary>
        /// Check if the TrayMenuItem has child items
        /// </summary>
        public bool HasChildren
        {
            get { return Items.Count > 0; }
        }

        /// <summary>
        /// Onclick handler by TrayItem
        /// </summary>
        public event TrayMenuHandler TrayMenuClick;

        /// <summary>
        /// Onclick handler by TrayItem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public virtual void OnTrayMenuClick(object sender, TrayMenuEventArgs args)
        {
            // With no subscriber the click is dropped. Handlers run on the caller's thread.
            if (TrayMenuClick != null)
                TrayMenuClick(sender, args);
        }

        /// <summary>
        /// Common callback for raising Tray menu item click 
        /// </summary>
        /// <param name="parameter"></param>
        public virtual void OnMenuItemClick(string parameter)
        {
            // The command parameter becomes CommandName, and the item itself is the sender.
            OnTrayMenuClick(this, new TrayMenuEventArgs() { CommandName = parameter });
        }
    }
}
