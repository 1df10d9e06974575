using System;
using System.Collections.Generic;
using System.Collections;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class.
    /// A list of ID3 exceptions.
    /// </summary>
    public class ID3ExceptionCollection : CollectionBase 
    {
        /// <summary>
        /// Public method, adds a child exception.
        /// </summary>
        /// <param name="exception"><see cref="UltraID3Exception">UltraID3Exception</see> to add</param>
        public void Add(UltraID3Exception exception)
        {
            // Null exceptions are dropped silently, so the count only reflects real entries.
            if (exception != null)
            {
                List.Add(exception);
            }
        }

        /// <summary>
        /// Public method, adds a range of exceptions into this collection.
        /// </summary>
        public void AddRange(ID3TagExceptionCollection exceptions)
        {
            // Each entry is cast to ID3TagException; the indexer relies on every stored item being
            // of that type.
            foreach (ID3TagException ex in exceptions)
            {
                List.Add(ex);
            }
        }

        /// <summary>
        /// Public readonly property, the Exception at the specified index.
        /// </summary>
        public ID3TagException this[int index]
        {
            // The cast throws if an entry added through Add is not an ID3TagException.
            get { return (ID3TagException)List[index]; }
        }
    }

}
