using System.Collections.Generic;

namespace ResultReader.Managers
{
    /// <summary>
    /// Turns a reader into a lazy sequence of its remaining lines.
    /// </summary>
    static class StreamReaderSequence
    {
        /// <summary>
        /// Reads one line per step, only when asked, and keeps it in the reader's LastRead; so
        /// after a TakeWhile the line that ended it is both consumed and remembered there.
        /// </summary>
        public static IEnumerable<string> Lines(BufferedStreamReader aReader)
        {
            string line;
            while ((line = aReader.ReadLine()) != null)
            {
                aReader.LastRead = line;
                yield return line;
            }
        }
    }
}
