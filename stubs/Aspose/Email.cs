// Stand-in for the commercial Aspose.Email library, which cannot be had here. It holds only the
// members the program calls and hands the MIME work on to MimeKit and the .msg writing to MsgKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        internal readonly MimeMessage Mime;

        internal MailMessage(MimeMessage mime)
        {
            Mime = mime;
            foreach (MimePart part in mime.Attachments.OfType<MimePart>())
            {
                MemoryStream content = new MemoryStream();
                part.Content.DecodeTo(content);
                Attachments.Add(new Attachment(part.FileName ?? "attachment", content.ToArray()));
            }
            foreach (TextPart part in mime.BodyParts.OfType<TextPart>().Where(p => !p.IsPlain && !p.IsHtml))
                AlternateViews.Add(new AlternateView(part.ContentType.MimeType, part.Text));
        }

        /// <summary>
        /// This stub parses the file only as MIME with MimeKit, whereas Aspose's MailMessage.Load
        /// also recognises and reads other formats, such as Outlook .msg files.
        /// </summary>
        public static MailMessage Load(string path)
        {
            return new MailMessage(MimeMessage.Load(path));
        }

        public string Subject => Mime.Subject ?? string.Empty;
        public MailAddress From => Mime.From.Mailboxes.Select(m => new MailAddress(m)).FirstOrDefault();
        public MailAddressCollection To => new MailAddressCollection(Mime.To);
        public MailAddressCollection CC => new MailAddressCollection(Mime.Cc);
        public MailAddressCollection Bcc => new MailAddressCollection(Mime.Bcc);
        /// <summary>The Date header in local time; DateTime.MinValue when the message has none.</summary>
        public DateTime Date => Mime.Headers.Contains(HeaderId.Date) ? Mime.Date.LocalDateTime : DateTime.MinValue;
        /// <summary>
        /// The stub stores BodyEncoding but never reads it, so setting it has no effect on any
        /// save. In Aspose it sets the encoding used for the body.
        /// </summary>
        public Encoding BodyEncoding { get; set; }
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        /// <summary>The text parts that are neither plain text nor HTML, text/calendar among them.</summary>
        public List<AlternateView> AlternateViews { get; } = new List<AlternateView>();

        internal string TextBody => Mime.TextBody ?? string.Empty;

        /// <summary>The body as HTML: the HTML part's body content, or the plain text encoded.</summary>
        internal string HtmlBody
        {
            get
            {
                string html = Mime.HtmlBody;
                if (html == null)
                    return System.Net.WebUtility.HtmlEncode(TextBody).Replace("\r\n", "\n").Replace("\n", "<br />");
                int start = html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
                int end = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                if (start != -1 && end > start)
                    html = html.Substring(html.IndexOf('>', start) + 1, end - html.IndexOf('>', start) - 1);
                return html;
            }
        }

        public void Save(string path, SaveOptions options)
        {
            if (options == SaveOptions.DefaultHtml)
                File.WriteAllText(path, HtmlBody, Encoding.UTF8);
            else if (options == SaveOptions.DefaultMsgUnicode)
                SaveMsg(path);
            else
            {
                // Attachments added after loading are written with the body parts.
                if (Attachments.Count != Mime.Attachments.OfType<MimePart>().Count())
                {
                    BodyBuilder builder = new BodyBuilder { TextBody = Mime.TextBody, HtmlBody = Mime.HtmlBody };
                    foreach (Attachment attachment in Attachments)
                        builder.Attachments.Add(attachment.Name, attachment.Content);
                    Mime.Body = builder.ToMessageBody();
                }
                Mime.WriteTo(path);
            }
        }

        private void SaveMsg(string path)
        {
            MailAddress from = From;
            using (MsgKit.Email msg = new MsgKit.Email(new MsgKit.Sender(from?.Address ?? string.Empty, from?.DisplayName ?? string.Empty), Subject))
            {
                foreach (MailAddress to in To)
                    msg.Recipients.AddTo(to.Address, to.DisplayName);
                foreach (MailAddress cc in CC)
                    msg.Recipients.AddCc(cc.Address, cc.DisplayName);
                msg.BodyText = TextBody;
                msg.BodyHtml = Mime.HtmlBody;
                if (Date != DateTime.MinValue)
                    msg.SentOn = Date.ToUniversalTime();
                foreach (Attachment attachment in Attachments)
                    msg.Attachments.Add(new MemoryStream(attachment.Content), attachment.Name);
                msg.Save(path);
            }
        }
    }

    public class MailAddress
    {
        internal MailAddress(MailboxAddress mailbox)
        {
            Address = mailbox.Address;
            DisplayName = mailbox.Name ?? string.Empty;
        }

        public string Address { get; }
        public string DisplayName { get; }

        public override string ToString()
        {
            return DisplayName.Length > 0 ? DisplayName + " <" + Address + ">" : Address;
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        internal MailAddressCollection(InternetAddressList list)
            : base(list.Mailboxes.Select(m => new MailAddress(m)))
        {
        }

        public override string ToString()
        {
            return string.Join(", ", this);
        }
    }

    public class Attachment
    {
        public Attachment(string path)
            : this(Path.GetFileName(path), File.ReadAllBytes(path))
        {
        }

        internal Attachment(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        internal string Name { get; }
        internal byte[] Content { get; }
    }

    public class AlternateView
    {
        internal AlternateView(string mediaType, string text)
        {
            MediaType = mediaType;
            Text = text;
        }

        public string MediaType { get; }
        public string Text { get; }
    }

    public class SaveOptions
    {
        public static readonly SaveOptions DefaultEml = new SaveOptions();
        public static readonly SaveOptions DefaultHtml = new SaveOptions();
        public static readonly SaveOptions DefaultMsgUnicode = new SaveOptions();
    }

    /// <summary>There is no licence to be had for the stand-in: every licence is refused.</summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is not valid.");
        }
    }
}
