// The phone stand-in's start: a person uses the app from a terminal (or a piped script). After each
// command the app settles and the screen is printed; see README.md for the commands.
using System;
using System.Globalization;
using System.IO;

namespace Phone
{
    static class Program
    {
        static int Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("es-MX");
            var storage = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cydelio-phone");
            using var phone = new Handset(storage);
            phone.Start();
            while (true)
            {
                Console.Write(phone.Screen());
                Console.Write("> ");
                var command = Console.ReadLine();
                if (command == null || command.Trim() == "quit")
                    return 0;
                if (command.Trim().Length == 0)
                    continue;
                var error = phone.Do(command);
                if (error != null)
                    Console.WriteLine("! " + error);
            }
        }
    }
}
