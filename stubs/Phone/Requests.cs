// Part of the Phone stand-in: counts the app's HTTP requests in flight (from HttpClient's diagnostics),
// so that a touch waits for the answers the app is waiting on before the screen is read.
using System.Diagnostics;

namespace PhoneStandIn;

sealed class Requests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
{
    public static readonly Requests InFlight = new();
    int count;
    long lastAnswer;

    Requests() => DiagnosticListener.AllListeners.Subscribe(this);

    // An answer's body is still read after its headers arrive: a short grace covers that.
    public bool None => Volatile.Read(ref count) == 0 && Environment.TickCount64 - Interlocked.Read(ref lastAnswer) > 150;

    public void OnNext(DiagnosticListener listener)
    {
        if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
    }

    public void OnNext(KeyValuePair<string, object> e)
    {
        if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref count);
        else if (e.Key == "System.Net.Http.Response")
        {
            Interlocked.Exchange(ref lastAnswer, Environment.TickCount64);
            Interlocked.Decrement(ref count);
        }
    }

    public void OnCompleted() { }
    public void OnError(Exception error) { }
}
