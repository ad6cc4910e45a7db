using System;
using Priteza.Datamodel.Tiling;

namespace PlaceTools
{
    /// <summary>A tiling schema copied onto the clipboard (from a tiled region), which the tiling tool pastes.</summary>
    [Serializable]
    public class ClipboardPayload
    {
        private readonly TilingSchema tilingSchema;

        public ClipboardPayload(TilingSchema tilingSchema)
        {
            this.tilingSchema = tilingSchema;
        }

        /// <summary>A copy of the schema, ready to be laid.</summary>
        public TilingSchema GetTilingSchemaClone()
        {
            return tilingSchema?.Clone();
        }
    }
}
