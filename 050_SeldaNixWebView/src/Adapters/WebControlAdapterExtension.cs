using System;

namespace SeldaNix.WebView.Adapters
{
    /// <summary>
    /// An extension that an adapter attaches to its web control through ConfigureAdapterExtension.
    /// </summary>
    public abstract class WebControlAdapterExtension
    {
        public event EventHandler ObjectAttached;

        public event EventHandler ObjectDetached;

        protected void RaiseObjectAttachedEvent()
        {
            ObjectAttached?.Invoke(this, EventArgs.Empty);
        }

        protected void RaiseObjectDetachedEvent()
        {
            ObjectDetached?.Invoke(this, EventArgs.Empty);
        }
    }
}
