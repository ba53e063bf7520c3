// Stand-ins for outside types that src/ only names and never calls: Firebase Messaging's event
// arguments and the Google Play Games types of src/Com/Google/Android/Gms. They are empty.
namespace Firebase.Messaging
{
    public class MessageReceivedEventArgs { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public interface PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
