using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZensaNex.CydeLio.App.Tests
{
    /// <summary>
    /// Each test uses a new phone (its own app storage) with the real App started on it, the way
    /// stubs/Device runs it.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly string Storage = Path.Combine(Path.GetTempPath(), "cydelio-test-" + Guid.NewGuid().ToString("N"));

        protected PhoneTest()
        {
            Phone = new Handset(Storage);
            Phone.Start();
        }

        protected Handset Phone { get; }

        protected string Screen => Phone.Screen();

        /// <summary>Acts on the nth element (from 0) whose screen line holds label; text types or picks.</summary>
        protected void Press(string label, string text = null, int nth = 0)
        {
            var line = Screen.Split('\n').Where(l => Regex.IsMatch(l, @"^\s*\[\d+\]") && l.Contains(label)).ElementAtOrDefault(nth);
            Assert.True(line != null, $"no '{label}' on the screen:\n{Screen}");
            var number = Regex.Match(line, @"\[(\d+)\]").Groups[1].Value;
            var error = Phone.Do(text == null ? number : number + " " + text);
            Assert.True(error == null, error);
        }

        /// <summary>Logs in on the log-in page; the member's data are in stubs/Server/data.json.</summary>
        protected void LogIn(string email, string password)
        {
            Press("entry:", email);
            Press("entry:", password, 1);
            Press("button: Entrar");
        }

        /// <summary>Runs steps with the phone set to culture, then sets the phone back.</summary>
        protected static void InCulture(string culture, Action steps)
        {
            var previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                steps();
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }

        protected void AssertNoCrash() => Assert.DoesNotContain("crash:", Phone.Transcript);

        public virtual void Dispose()
        {
            Phone.Dispose();
            Directory.Delete(Storage, true);
        }
    }
}
