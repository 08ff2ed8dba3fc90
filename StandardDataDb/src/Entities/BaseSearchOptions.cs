/*
 * Carries an optional cap on the number of search results; null sets no cap.
 */
using StandardPure;

namespace StandardDataDb.Entities
{
    public class BaseSearchOptions
    {
        public int? maxResults;
    }
}
