// Stand-in for two Google API data types whose packages (Gmail v1, Calendar v3) no registry here
// serves: the job program only keeps references to them in its GC roots.
namespace Google.Apis.Gmail.v1.Data
{
    public class Label
    {
    }
}

namespace Google.Apis.Calendar.v3.Data
{
    public class CalendarListEntry
    {
    }
}
