// Stand-in for the game's servers (micro-analytics upload, country and eCPM files, notification pictures):
// an HttpListener on 127.0.0.1 that answers GET with the file at the request's path under a folder, and
// stores the body of a PUT or POST as the file at that path (so a test can read what was uploaded).
// Usage: Server [PORT] [FOLDER]; defaults 38080 (the port of the game's RV addresses) and the www folder
// beside the program. It prints "Serving FOLDER on http://127.0.0.1:PORT/" once it listens, then one line a request.
using System;
using System.IO;
using System.Net;

static class Program
{
    private static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 38080;
        string root = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "www"));
        Directory.CreateDirectory(root);

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Serving " + root + " on http://127.0.0.1:" + port + "/");

        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Answer(context, root);
            }
            catch (Exception e)
            {
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " failed: " + e.Message);
                try { context.Response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                context.Response.Close();
            }
        }
    }

    private static void Answer(HttpListenerContext context, string root)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/')));
        int length = 0;

        if (!path.StartsWith(root + Path.DirectorySeparatorChar))
        {
            response.StatusCode = 404;
        }
        else if (request.HttpMethod == "GET")
        {
            if (File.Exists(path))
            {
                byte[] data = File.ReadAllBytes(path);
                response.ContentType = ContentType(path);
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
                length = data.Length;
            }
            else
            {
                response.StatusCode = 404;
            }
        }
        else if (request.HttpMethod == "PUT" || request.HttpMethod == "POST")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var body = new MemoryStream())
            {
                request.InputStream.CopyTo(body);
                File.WriteAllBytes(path, body.ToArray());
                length = (int)body.Length;
            }
        }
        else
        {
            response.StatusCode = 405;
        }

        Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + response.StatusCode + " (" + length + " bytes)");
    }

    private static string ContentType(string path)
    {
        switch (Path.GetExtension(path))
        {
            case ".json": return "application/json";
            case ".png": return "image/png";
            case ".html": return "text/html";
            default: return "application/octet-stream";
        }
    }
}
