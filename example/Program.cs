// The start: plays Unity's part, building the scenes and reading typed commands (shared/host.md).
using System;
using System.Text;

Console.OutputEncoding = Encoding.UTF8;
var host = new Host(Console.Out);
host.Start();
string line;
while (!host.Done && (line = Console.ReadLine()) != null) host.Execute(line);
