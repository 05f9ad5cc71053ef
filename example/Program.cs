using System;

/// <summary>
/// The start: `play W L [2p] [arrows]` or `menus`, then one command a line on standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		bool menus = args.Length > 0 && args[0] == "menus";
		if (!menus && (args.Length < 3 || args[0] != "play"))
		{
			Console.Error.WriteLine("usage: play W L [2p] [arrows] | menus");
			return 2;
		}
		Host.Start(menus ? 0 : int.Parse(args[1]), menus ? 0 : int.Parse(args[2]), Array.IndexOf(args, "2p") > 0, Array.IndexOf(args, "arrows") > 0, menus);
		Console.WriteLine(Host.State());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Host.Run(line));
		}
		return 0;
	}
}
