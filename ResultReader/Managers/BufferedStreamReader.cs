/*
 * A StreamReader subclass that adds a settable LastRead string. Each constructor passes its
 * arguments unchanged to the StreamReader constructor with the same parameters, so opening,
 * encoding detection, buffering and reading all behave exactly as in the base class.
 */
using System.IO;
using System.Text;

namespace ResultReader.Managers
{
    public class BufferedStreamReader : StreamReader
    {
            /// <summary>
            /// Nothing in this class assigns it, so it stays null until a caller stores a line in
            /// it.
            /// </summary>
            public string LastRead{get; set;}

        public BufferedStreamReader(Stream stream):base(stream)
        {}

        public BufferedStreamReader(string path):base(path)
        {}

        public BufferedStreamReader(Stream stream,bool detectEncodingFromByteOrderMarks):base(stream,detectEncodingFromByteOrderMarks)
        {}

        public BufferedStreamReader(Stream stream,Encoding encoding):base(stream,encoding)
        {}

        public BufferedStreamReader(string path,bool detectEncodingFromByteOrderMarks):base(path,detectEncodingFromByteOrderMarks)
        {}

        public BufferedStreamReader(string path,Encoding encoding):base(path,encoding)
        {}

        public BufferedStreamReader(Stream stream,Encoding encoding,bool detectEncodingFromByteOrderMarks):base(stream,encoding,detectEncodingFromByteOrderMarks)
        {}

        public BufferedStreamReader(string path,Encoding encoding,bool detectEncodingFromByteOrderMarks):base(path,encoding,detectEncodingFromByteOrderMarks)
        {}

        /// <summary>
        /// The bufferSize argument sets the base reader's internal buffer size.
        /// </summary>
        public BufferedStreamReader(Stream stream,Encoding encoding,bool detectEncodingFromByteOrderMarks,int bufferSize) : base(stream, encoding, detectEncodingFromByteOrderMarks, bufferSize)
        { }

        public BufferedStreamReader(string path,Encoding encoding,bool detectEncodingFromByteOrderMarks,int bufferSize):base(path,encoding,detectEncodingFromByteOrderMarks,bufferSize)
        {}
    }
}
