using System.Collections.Generic;

namespace Priteza.Framework.DB.Sani
{
    /// <summary>A sanitary database: its series.</summary>
    public interface ISanitaryDatabase
    {
        /// <summary>The series of the database; with <paramref name="writableOnly"/> only those the user may add to.</summary>
        IEnumerable<ISanitarySeries> GetSeries(bool writableOnly);
    }
}
