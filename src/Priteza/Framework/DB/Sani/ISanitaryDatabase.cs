/*
 * Contract for a sanitary database that lists its series, optionally only those that can be saved
 * into.
 */
using System.Collections.Generic;

namespace Priteza.Framework.DB.Sani
{
    public interface ISanitaryDatabase
    {
        IEnumerable<ISanitarySeries> GetSeries(bool writableOnly);
    }
}
