// Stand-in for AnimeVision's web server, not the real one: a small HTTP server on 127.0.0.1 that
// - serves the files of a folder (updates/upd4.txt, updates/UpdateModules.txt, ..., net.asa),
// - records each bug report (web/BugReport.php?email=...&body=...) into BugReports.txt in that folder and answers CORRECT,
// - keeps the archive that mobile synchronization uploads to upload.aspx as net.asa in that folder.
// Usage: dotnet run --project stubs/WebServer -- PORT FOLDER
using System;
using System.IO;
using System.Net;
using System.Text;

int Porta = int.Parse(args[0]);
string Cartella = Path.GetFullPath(args[1]);
Directory.CreateDirectory(Cartella);

HttpListener Server = new HttpListener();
Server.Prefixes.Add("http://127.0.0.1:" + Porta + "/");
Server.Start();
Console.WriteLine("Serving " + Cartella + " on http://127.0.0.1:" + Porta + "/");

while (true)
{
    HttpListenerContext Contesto = Server.GetContext();
    HttpListenerRequest Richiesta = Contesto.Request;
    string Percorso = Uri.UnescapeDataString(Richiesta.Url.AbsolutePath).TrimStart('/');
    byte[] Risposta;
    try
    {
        if (Percorso == "web/BugReport.php")
        {
            File.AppendAllText(Path.Combine(Cartella, "BugReports.txt"), Richiesta.QueryString["email"] + "\t" + Richiesta.QueryString["body"] + Environment.NewLine);
            Risposta = Encoding.UTF8.GetBytes("CORRECT");
        }
        else if (Percorso == "upload.aspx" && Richiesta.HttpMethod == "POST")
        {
            File.WriteAllBytes(Path.Combine(Cartella, "net.asa"), FileOfTheForm(Richiesta));
            Risposta = Encoding.UTF8.GetBytes("OK");
        }
        else if (File.Exists(Path.Combine(Cartella, Percorso)))
            Risposta = File.ReadAllBytes(Path.Combine(Cartella, Percorso));
        else
        {
            Contesto.Response.StatusCode = 404;
            Risposta = Encoding.UTF8.GetBytes("Not found");
        }
    }
    catch (Exception e)
    {
        Contesto.Response.StatusCode = 500;
        Risposta = Encoding.UTF8.GetBytes(e.Message);
    }
    Console.WriteLine(Richiesta.HttpMethod + " /" + Percorso + " " + Contesto.Response.StatusCode);
    Contesto.Response.OutputStream.Write(Risposta, 0, Risposta.Length);
    Contesto.Response.Close();
}

// The content of the one file that WebClient.UploadFile sends as multipart/form-data
static byte[] FileOfTheForm(HttpListenerRequest Richiesta)
{
    MemoryStream Corpo = new MemoryStream();
    Richiesta.InputStream.CopyTo(Corpo);
    byte[] Dati = Corpo.ToArray();
    string Testo = Encoding.Latin1.GetString(Dati);
    string Confine = "--" + Richiesta.ContentType.Substring(Richiesta.ContentType.IndexOf("boundary=") + 9).Trim('"');
    int Inizio = Testo.IndexOf("\r\n\r\n", Testo.IndexOf(Confine)) + 4;
    int Fine = Testo.IndexOf("\r\n" + Confine, Inizio);
    return Dati[Inizio..Fine];
}
