namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// The process whose window is to be shared after a file was dropped on the main window.
    /// </summary>
    public class DropToShareData
    {
        public int ProcessId { get; set; }

        public string ProcessName { get; set; }
    }
}
