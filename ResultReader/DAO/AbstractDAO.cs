/*
 * Base for readers that scan one shared text stream. Lines come back trimmed, and the stream can
 * be rewound to its start.
 */
using ResultReader.Managers;
using System;

namespace ResultReader.DAO
{
    class AbstractDAO
    {
        protected StreamManger mStreamManager;

        public AbstractDAO(StreamManger aStreamManger) {
            mStreamManager = aStreamManger;
        }

        #region Stream methods
        internal void ResetStream() {
            mStreamManager.SeekToBeginning();
        }
        internal string ReadLine() {
            string line = mStreamManager.Reader.ReadLine();
            return line == null ? null : line.Trim();
        }
        /// <summary>
        /// Consumes lines until one equals p exactly, leaving the reader just past it. Reaching the
        /// end of the stream throws.
        /// </summary>
        internal string SeekTo(string p) {
            string l = ReadLine();
            while (l != null && !l.Equals( p )) {
                l = ReadLine();
            }

            if (l == null) {
                throw new Exception( string.Format( "Didn't find {0}", p ) );
            }
            return l;
        }
        internal void PushBackLastControl() {
        }
        #endregion 
    }
}
