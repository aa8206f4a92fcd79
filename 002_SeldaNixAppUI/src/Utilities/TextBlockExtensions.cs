using System.Windows.Controls;
using System.Windows.Documents;

namespace SeldaNix.AppUI.Utilities
{
    /// <summary>
    /// Text helpers for text blocks.
    /// </summary>
    public static class TextBlockExtensions
    {
        /// <summary>
        /// Shows <paramref name="text"/> with the first occurrence of <paramref name="boldText"/> in bold.
        /// </summary>
        public static void SetTextWithBoldSubstring(this TextBlock textBlock, string text, string boldText)
        {
            textBlock.Inlines.Clear();
            var index = string.IsNullOrEmpty(text) || string.IsNullOrEmpty(boldText) ? -1 : text.IndexOf(boldText);
            if (index < 0)
            {
                textBlock.Text = text;
                return;
            }

            textBlock.Inlines.Add(new Run(text.Substring(0, index)));
            textBlock.Inlines.Add(new Bold(new Run(boldText)));
            textBlock.Inlines.Add(new Run(text.Substring(index + boldText.Length)));
        }
    }
}
