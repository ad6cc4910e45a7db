/*
 * Tracks the current tiling schema and fires a change event only when a new instance is assigned;
 * it also holds a start-tool switch.
 */
using System;
using Priteza.Datamodel.Tiling;

namespace Priteza.Framework.Document.Selectors
{
    public class TileSelector
    {
        private TilingSchema m_currentTilingSchema;

        public event EventHandler CurrentTilingSchemaChanged;

        public TilingSchema CurrentTilingSchema
        {
            get { return m_currentTilingSchema; }
            set
            {
                if (ReferenceEquals(m_currentTilingSchema, value))
                    return;
                m_currentTilingSchema = value;
                CurrentTilingSchemaChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts enabled; nothing here resets it when the schema changes.
        /// </summary>
        public bool EnabledStartTool { get; set; } = true;
    }
}
