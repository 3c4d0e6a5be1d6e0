// Stand-in for the game's web server (gamestudio.example) and the dreamlo leaderboard service
// (dreamlo.com), on 127.0.0.1. The game reaches it through the standard http_proxy setting, so the
// requests arrive with absolute URLs and are told apart by their host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

public static class Program
{
	public static void Main(string[] args)
	{
		Build(args).Run();
	}

	// Settings: --urls (default http://127.0.0.1:8080) and --files, the folder served under
	// /upload/spheres/ (default: the files folder beside the program).
	public static WebApplication Build(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(args);
		if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:8080");
		WebApplication app = builder.Build();
		string files = app.Configuration["files"] ?? Path.Combine(AppContext.BaseDirectory, "files");
		int likes = int.Parse(File.ReadAllText(Path.Combine(files, "Counter.txt")).Trim());
		var board = new Dictionary<string, string[]>();
		object sync = new object();

		app.MapGet("/upload/spheres/Counter.txt", () => likes.ToString()).RequireHost("gamestudio.example");
		app.MapPost("/upload/spheres/Counter.php", () => { lock (sync) return (++likes).ToString(); }).RequireHost("gamestudio.example");
		app.MapGet("/upload/spheres/{file}", (string file) =>
		{
			string path = Path.Combine(files, Path.GetFileName(file));
			string type = path.EndsWith(".png") ? "image/png" : path.EndsWith(".xml") ? "text/xml" : "text/plain";
			return File.Exists(path) ? Results.File(path, type) : Results.NotFound();
		}).RequireHost("gamestudio.example");

		// One board. A name added again keeps its better score.
		app.MapGet("/lb/{code}/add/{name}/{score:int}/{seconds:int}/{text}", (string name, int score, int seconds, string text) =>
		{
			lock (sync)
			{
				if (!board.TryGetValue(name, out string[] old) || int.Parse(old[1]) < score)
					board[name] = new[] { name, score.ToString(), seconds.ToString(), text, DateTime.Now.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture) };
			}
			return "OK";
		}).RequireHost("dreamlo.com");
		app.MapGet("/lb/{code}/delete/{name}", (string name) =>
		{
			lock (sync) board.Remove(name);
			return "OK";
		}).RequireHost("dreamlo.com");
		app.MapGet("/lb/{code}/pipe", () =>
		{
			lock (sync)
				return string.Concat(board.Values.OrderByDescending(e => int.Parse(e[1])).Select((e, i) => string.Join("|", e) + "|" + i + "\n"));
		}).RequireHost("dreamlo.com");
		return app;
	}
}
