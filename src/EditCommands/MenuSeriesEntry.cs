/*
 * Pairs a sanitary series with its display text. ToString returns that text, so list and combo box
 * controls show it.
 */
using Priteza.Framework.DB.Sani;

namespace EditCommands
{
    public class MenuSeriesEntry
    {
        public MenuSeriesEntry(string text, ISanitarySeries series)
        {
            Text = text;
            Series = series;
        }

        public string Text { get; }

        public ISanitarySeries Series { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
