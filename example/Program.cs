// The example: starts the game and reads one command a line until the input ends or the game quits.
Host host = new Host();
string line;
while (!host.Quit && (line = System.Console.ReadLine()) != null)
{
    host.Run(line);
}
