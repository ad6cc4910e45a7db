using System;
using Priteza.Datamodel.Tiling;

namespace Priteza.Framework.Document.Selectors
{
    /// <summary>The tiling schema chosen in the tile catalogue, which the tiling tools lay.</summary>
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

        /// <summary>Whether the tool that moves the tiling's starting point may start.</summary>
        public bool EnabledStartTool { get; set; } = true;
    }
}
