// Stand-in for the phone, as a console program (the README's start command): shows the app's screen and
// takes one command a line from standard input, so a run can be scripted (`< script.txt`).
using PhoneStandIn;

using var phone = new Phone().Start();
Console.WriteLine(phone.Screen());
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Console.WriteLine(phone.Do(line));
}
