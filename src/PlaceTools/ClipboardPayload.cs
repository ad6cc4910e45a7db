/*
 * Serializable clipboard holder for one tiling schema that hands out clones rather than the stored
 * instance.
 */
using System;
using Priteza.Datamodel.Tiling;

namespace PlaceTools
{
    [Serializable]
    public class ClipboardPayload
    {
        private readonly TilingSchema tilingSchema;

        public ClipboardPayload(TilingSchema tilingSchema)
        {
            this.tilingSchema = tilingSchema;
        }

        public TilingSchema GetTilingSchemaClone()
        {
            // Returns null when no schema was stored; otherwise each caller gets its own clone, so
            // the stored schema is never changed through it.
            return tilingSchema?.Clone();
        }
    }
}
