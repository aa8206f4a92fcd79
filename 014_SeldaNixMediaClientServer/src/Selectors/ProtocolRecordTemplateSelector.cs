/*
 * Chooses a DataTemplate for each ProtocolRecordViewModel by its record type, looking the template
 * up by resource key from the container element.
 */
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Server.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.MediaClient.Server.Selectors
{
    public class ProtocolRecordTemplateSelector : DataTemplateSelector
    {
        #region DataTemplateSelector

        /// <summary>
        /// Returns null when the container is not a FrameworkElement, the item is not a
        /// ProtocolRecordViewModel, or the type is neither Request nor Notification.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement frameworkElement = container as FrameworkElement;
            if (frameworkElement == null)
            {
                return null;
            }

            ProtocolRecordViewModel viewModel = item as ProtocolRecordViewModel;
            if (viewModel == null)
            {
                return null;
            }

            switch(viewModel.ProtocolRecordType)
            {
                case ProtocolRecordType.Request:
                    {
                        // FindResource searches from the element up through parent and application
                        // resources and throws if the key is not found; the as cast gives null if
                        // the resource is not a DataTemplate.
                        return frameworkElement.FindResource("RequestResponseDataTemplate") as DataTemplate;
                    }
                case ProtocolRecordType.Notification:
                    {
                        return frameworkElement.FindResource("NotificationDataTemplate") as DataTemplate;
                    }
                default:
                    return null;
            }
        }

        #endregion // DataTemplateSelector
    }
}
