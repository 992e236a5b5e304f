// Stand-in for the modernhttpclient package (not served here): its handler is the platform's own.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}
