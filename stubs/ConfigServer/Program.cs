// Stand-in for the game's remote config server (read by CalbeTor.ZenConfigRequest and ZenAdRequest).
// Usage: ConfigServer <port> <items.json> [<ads.json>]
// Listens on http://127.0.0.1:<port>/ (port 0 picks a free one) and prints
// "listening http://127.0.0.1:<port>/" on stdout when ready.
// GET /client/configitem/{app}/{channel} answers 200 with the file's content, read anew for each
// request: a JSON array of {"conKey": "...", "conValue": "..."}, the same for every app and channel.
// GET /client/versionitem/v2/{app}/{channel}/{versions} and /client/versionitemTest/{app}/{channel}
// answer 200 with ads.json, when given: one ad version item ({"Version", "Group", "Channel",
// "banners", "inters", "videos"}, each list of {"Index", "Label", "MinVersion", "MaxVersion"}).
// Anything else answers 404. Runs until it is stopped (Ctrl+C or kill). Each request is logged on stderr.
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = int.Parse(args[0]);
string file = args[1];
string ads = args.Length > 2 ? args[2] : null;

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("listening http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");

while (true)
{
    using TcpClient client = await listener.AcceptTcpClientAsync();
    try
    {
        NetworkStream stream = client.GetStream();
        var reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = (await reader.ReadLineAsync() ?? "").Split(' ');
        while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }

        string[] path = request.Length > 1 ? request[1].Split('?')[0].Trim('/').Split('/') : new string[0];
        bool get = request[0] == "GET" && path.Length > 1 && path[0] == "client";
        string served = !get ? null
            : path.Length == 4 && path[1] == "configitem" ? file
            : (path.Length == 6 && path[1] == "versionitem" && path[2] == "v2") || (path.Length == 4 && path[1] == "versionitemTest") ? ads
            : null;
        bool found = served != null;
        byte[] body = Encoding.UTF8.GetBytes(found ? File.ReadAllText(served) : "not found");
        string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: " +
            (found ? "application/json" : "text/plain") + "; charset=utf-8\r\nContent-Length: " + body.Length +
            "\r\nConnection: close\r\n\r\n";
        Console.Error.WriteLine(request[0] + " " + (request.Length > 1 ? request[1] : "") + " -> " + (found ? 200 : 404));
        await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
        await stream.WriteAsync(body);
    }
    catch (IOException e)
    {
        Console.Error.WriteLine("request failed: " + e.Message);
    }
}
