// Stand-in for the studio's game server, which is not rebuilt: it listens on 127.0.0.1:7538 only
// (the port PhoneInterface adds to ServerHost) and prints one line per request.
//   POST synctype=branddata             -> branddata.json (the online settings)
//   POST synctype=updatedata, no score  -> updatedata.json (activation and the saved score)
//   POST with a score                   -> its fields printed, answered with success
//   GET /images/icon/NAME.png           -> that file from images/icon/ (blank placeholders)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

static class Program {
	static void Main() {
		string files = AppContext.BaseDirectory;
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:7538/");
		listener.Start();
		Console.WriteLine("server listening on http://127.0.0.1:7538/");
		while(true) {
			HttpListenerContext context = listener.GetContext();
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			byte[] answer = null;
			string line = request.HttpMethod + " " + path;
			if(request.HttpMethod == "POST") {
				string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
				var form = HttpUtility.ParseQueryString(body);
				line += " " + string.Join(" ", form.AllKeys.Select(k => k + "=" + form[k]));
				string file = form["score"] != null ? null : form["synctype"] == "branddata" ? "branddata.json" : form["synctype"] == "updatedata" ? "updatedata.json" : null;
				if(file != null) {
					answer = File.ReadAllBytes(Path.Combine(files, file));
					line += " -> " + file;
				} else if(form["score"] != null) {
					answer = Encoding.UTF8.GetBytes("{\"state\":\"success\"}");
					line += " -> saved";
				}
			} else if(path.StartsWith("/images/icon/") && File.Exists(Path.Combine(files, "images/icon", Path.GetFileName(path)))) {
				answer = File.ReadAllBytes(Path.Combine(files, "images/icon", Path.GetFileName(path)));
				line += " -> " + answer.Length + " bytes";
			}
			if(answer == null) {
				context.Response.StatusCode = 404;
				answer = new byte[0];
				line += " -> 404";
			}
			Console.WriteLine(line);
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}
}
