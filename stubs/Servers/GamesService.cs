// Stands in for the game maker's games web service: the More Games list, its icons and the Date header, on 127.0.0.1.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

public static class GamesService
{
    static readonly object gate = new object();
    static string baseUrl;
    static byte[] icon;

    /// <summary>Starts the service once per process on a free loopback port; returns its base url, e.g. "http://127.0.0.1:40123".</summary>
    public static string Start()
    {
        lock (gate)
        {
            if (baseUrl != null) return baseUrl;

            WebApplicationBuilder builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseKestrelCore().ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 0));
            builder.Services.AddRoutingCore();
            // No console lifetime: the host process keeps its own Ctrl+C and prints nothing for the server.
            builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();
            WebApplication app = builder.Build();

            icon = BlankPng(64, 64);
            string dataFile = Path.Combine(AppContext.BaseDirectory, "games.json");
            app.MapGet("/api/games/getGameData/android/", async (HttpContext ctx) =>
            {
                ctx.Response.ContentType = "application/json; charset=utf-8";
                await ctx.Response.Body.WriteAsync(File.ReadAllBytes(dataFile));
            });
            // Any icon name gets the same blank 64x64 grey picture, so every listed game shows one
            // icon.
            app.MapGet("/icons/{name}.png", async (HttpContext ctx) =>
            {
                ctx.Response.ContentType = "image/png";
                await ctx.Response.Body.WriteAsync(icon);
            });

            app.StartAsync().GetAwaiter().GetResult();
            string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            baseUrl = address.TrimEnd('/');
            return baseUrl;
        }
    }

    // A light grey RGB picture: signature, IHDR, one zlib-compressed IDAT, IEND.
    static byte[] BlankPng(int width, int height)
    {
        byte[] raw = new byte[height * (1 + width * 3)];
        for (int y = 0; y < height; y++)
            Array.Fill(raw, (byte)200, y * (1 + width * 3) + 1, width * 3); // filter byte 0, then pixels
        var pixels = new MemoryStream();
        using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) z.Write(raw);

        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        byte[] header = new byte[13];
        WriteBigEndian(header, 0, (uint)width);
        WriteBigEndian(header, 4, (uint)height);
        header[8] = 8;  // bit depth
        header[9] = 2;  // colour type RGB; compression, filter, interlace stay 0
        WriteChunk(png, "IHDR", header);
        WriteChunk(png, "IDAT", pixels.ToArray());
        WriteChunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void WriteChunk(Stream s, string type, byte[] data)
    {
        byte[] typeAndData = new byte[4 + data.Length];
        Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
        data.CopyTo(typeAndData, 4);
        byte[] number = new byte[4];
        WriteBigEndian(number, 0, (uint)data.Length);
        s.Write(number);
        s.Write(typeAndData);
        WriteBigEndian(number, 0, Crc32(typeAndData));
        s.Write(number);
    }

    static void WriteBigEndian(byte[] b, int at, uint v)
    {
        b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    static uint Crc32(byte[] data)
    {
        uint crc = 0xFFFFFFFF;
        foreach (byte b in data)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        return ~crc;
    }

    sealed class QuietLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }
}
