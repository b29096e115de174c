// Stand-in for the commercial Aspose.Email library, which cannot be had here: the MAPI view of a
// message, built from the MailMessage it is converted from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Aspose.Email.Mapi
{
    public enum MapiConversionOptions
    {
        UnicodeFormat
    }

    public class MapiMessage
    {
        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
        }

        /// <summary>
        /// The options argument is ignored, so every conversion comes out the same. Aspose applies
        /// the chosen conversion options.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            MapiMessage mapi = new MapiMessage
            {
                Subject = message.Subject,
                Body = message.TextBody,
                SenderEmailAddress = message.From?.Address ?? string.Empty,
                DisplayTo = string.Join("; ", message.To.Select(a => a.DisplayName.Length > 0 ? a.DisplayName : a.Address)),
                ClientSubmitTime = message.Date,
                DeliveryTime = message.Date
            };
            foreach (Attachment attachment in message.Attachments)
                mapi.Attachments.Add(new MapiAttachment(attachment.Name, attachment.Content));
            return mapi;
        }

        public string Subject { get; private set; }
        public string Body { get; private set; }
        public string SenderEmailAddress { get; private set; }
        public string DisplayTo { get; private set; }
        public DateTime ClientSubmitTime { get; private set; }
        public DateTime DeliveryTime { get; private set; }
        public List<MapiAttachment> Attachments { get; } = new List<MapiAttachment>();
    }

    public class MapiAttachment
    {
        private readonly byte[] content;

        internal MapiAttachment(string name, byte[] content)
        {
            FileName = LongFileName = DisplayName = name;
            this.content = content;
        }

        public string FileName { get; }
        public string LongFileName { get; }
        public string DisplayName { get; }

        public void Save(string path)
        {
            File.WriteAllBytes(path, content);
        }
    }

    /// <summary>Declared by the program, used by none of its flows.</summary>
    public class MapiTask
    {
    }
}
