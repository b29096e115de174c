// Stand-in for the commercial Aspose.Email library, which cannot be had here: types that the
// program declares fields and parameters of, for server and PST formats that no flow reaches.
using System.Collections.Generic;

namespace Aspose.Email.Clients.Imap
{
    public class ImapClient
    {
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeFolderInfo
    {
    }

    public class ExchangeMailboxInfo
    {
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient
    {
    }
}

namespace Aspose.Email.Storage.Pst
{
    public class FolderInfo
    {
    }

    public class PersonalStorage
    {
    }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact
    {
        public string DisplayName { get; set; }
        public List<object> EmailAddresses { get; } = new List<object>();
    }
}
