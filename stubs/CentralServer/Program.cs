// Stand-in for the central server of the certification offices, another program that cannot be
// had here: a small HTTP server on 127.0.0.1 that keeps what the workplaces send and hands out
// what an operator puts in its data folder.
//   CentralServer <port> <data folder>
//   POST /packet?arm=<id>  stores the body in <data>/packets/arm<id>/<time>.xml and answers with
//                          <data>/changes/arm<id>.xml (empty when there is none)
//   GET  /files            lists <data>/references/* as <files><file name="" version=""/></files>;
//                          a file's version is the number in "<name>.version" (1 without one)
//   GET  /file?name=<name> the content of <data>/references/<name>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace CentralServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = Path.GetFullPath(args[1]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0] + ", data in " + data);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, data);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context, string data)
        {
            HttpListenerRequest request = context.Request;
            string references = Path.Combine(data, "references");
            string answer;
            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "POST /packet":
                    string arm = "arm" + int.Parse(request.QueryString["arm"]);
                    string folder = Directory.CreateDirectory(Path.Combine(data, "packets", arm)).FullName;
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        File.WriteAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".xml"), reader.ReadToEnd(), Encoding.UTF8);
                    }
                    string changes = Path.Combine(data, "changes", arm + ".xml");
                    answer = File.Exists(changes) ? File.ReadAllText(changes, Encoding.UTF8) : "";
                    Console.WriteLine("packet of " + arm + " stored in " + folder);
                    break;
                case "GET /files":
                    XElement files = new XElement("files");
                    if (Directory.Exists(references))
                    {
                        foreach (string file in Directory.GetFiles(references))
                        {
                            if (file.EndsWith(".version"))
                            {
                                continue;
                            }
                            string version = File.Exists(file + ".version") ? File.ReadAllText(file + ".version").Trim() : "1";
                            files.Add(new XElement("file", new XAttribute("name", Path.GetFileName(file)), new XAttribute("version", version)));
                        }
                    }
                    answer = files.ToString();
                    break;
                case "GET /file":
                    answer = File.ReadAllText(Path.Combine(references, Path.GetFileName(request.QueryString["name"])), Encoding.UTF8);
                    break;
                default:
                    context.Response.StatusCode = 404;
                    return;
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
