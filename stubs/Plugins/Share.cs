// Stand-in for the Plugin.Share package (not served here): the phone's browser is a line on the
// device's output, "browser: URL".
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        Task<bool> OpenBrowser(string url);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new DeviceBrowser();

        class DeviceBrowser : IShare
        {
            public Task<bool> OpenBrowser(string url)
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out _))
                    return Task.FromResult(false);
                Console.WriteLine("browser: " + url);
                return Task.FromResult(true);
            }
        }
    }
}
