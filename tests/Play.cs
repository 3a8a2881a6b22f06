// Runs the start program as a player would: its own process, its own data folder, typed commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

static class Play
{
	public static string NewData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "shooter-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Runs the example with these commands (one a line) and returns what it printed.
	public static string Run(string data, string commands, string options = "", string folder = null)
	{
		var start = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = data,
		};
		start.ArgumentList.Add(Path.Combine(folder ?? AppContext.BaseDirectory, "Example.dll"));
		foreach (string a in ("--data " + data + " --seed 1 " + options).Split(' ', StringSplitOptions.RemoveEmptyEntries))
			start.ArgumentList.Add(a);
		using (Process p = Process.Start(start)) {
			var error = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output + error.Result;
		}
	}

	public static string Fresh(string commands, string options = "") { return Run(NewData(), commands, options); }

	// The screens that `show` printed, in order.
	public static string[] Screens(string output)
	{
		return output.Split("--- screen").Skip(1).Select(s => s.Substring(0, s.IndexOf("\n---\n") + 1)).ToArray();
	}

	public static long Now() { return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds; }

	// Saved data as the game's PlayerPrefs file holds it, for a launch that is not the first.
	public static string Saved(string data, params string[] entries)
	{
		File.WriteAllLines(Path.Combine(data, "PlayerPrefs.txt"), new[] { "coinCount:int:0" }.Concat(entries));
		return data;
	}

	public static string Prefs(string data) { return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")); }
}
