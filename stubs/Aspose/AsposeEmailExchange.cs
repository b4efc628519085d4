// Stand-in for Aspose.Email's Exchange client (a paid-licence library, not used here): the EWS
// client interface and folder and message infos that the project calls. The client works against
// the stand-in Exchange server in stubs/ExchangeServer.
using System;

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeFolderInfo
    {
    }

    public class ExchangeMessageInfo
    {
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ExchangeVersion { Exchange2007, Exchange2007SP1, Exchange2010, Exchange2010SP1, Exchange2010SP2, Exchange2013, Exchange2013SP1, Exchange2016 }

    public interface IEWSClient : IDisposable
    {
        ExchangeVersion ServerVersion { get; }
    }
}

namespace Aspose.Email.Calendar
{
    public class TaskCollection
    {
    }
}
