// Stand-in for the commercial Aspose.Email library, which cannot be had here: reads an mboxrd
// file one message at a time, leaving the stream at the start of the next message.
using System;
using System.IO;
using System.Text;
using MimeKit;

namespace Aspose.Email.Storage.Mbox
{
    public class MboxLoadOptions
    {
    }

    public class MboxrdStorageReader : IDisposable
    {
        private readonly Stream stream;

        public MboxrdStorageReader(Stream stream, MboxLoadOptions options)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Returns the message that starts at the stream's position, or null at the end. The
        /// stream is left at the "From " line of the next message, or at the end of the file.
        /// </summary>
        public MailMessage ReadNextMessage()
        {
            MemoryStream raw = new MemoryStream();
            bool started = false;
            while (true)
            {
                long lineStart = stream.Position;
                byte[] line = ReadLine();
                if (line == null)
                    break;
                if (IsFromLine(line, 0))
                {
                    if (started)
                    {
                        stream.Position = lineStart;
                        break;
                    }
                    started = true;
                    continue;
                }
                if (!started && Encoding.ASCII.GetString(line).Trim().Length == 0)
                    continue;
                started = true;
                // mboxrd quoting: one '>' is taken off each ">From ", ">>From " ... line.
                int quotes = 0;
                while (quotes < line.Length && line[quotes] == '>')
                    quotes++;
                int skip = quotes > 0 && IsFromLine(line, quotes) ? 1 : 0;
                raw.Write(line, skip, line.Length - skip);
            }
            if (!started)
                return null;
            raw.Position = 0;
            return new MailMessage(MimeMessage.Load(raw));
        }

        private static bool IsFromLine(byte[] line, int offset)
        {
            return line.Length >= offset + 5 && line[offset] == 'F' && line[offset + 1] == 'r' && line[offset + 2] == 'o' && line[offset + 3] == 'm' && line[offset + 4] == ' ';
        }

        private byte[] ReadLine()
        {
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                line.WriteByte((byte)b);
                if (b == '\n')
                    break;
            }
            return line.Length == 0 ? null : line.ToArray();
        }

        public void Dispose()
        {
        }
    }
}
