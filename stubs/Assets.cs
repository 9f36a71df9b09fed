// Stand-in for UnityEngine's assets and render-side components (Sprite, Texture2D with real PNG files, Font, AudioClip,
// AudioSource, Animator, SpriteRenderer); nothing is drawn or heard; not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine;

public class Texture : Object
{
    public int width { get; protected set; }
    public int height { get; protected set; }
}

public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

// Pixels row 0 at the bottom, as in Unity.
public class Texture2D : Texture
{
    Color32[] px;
    public TextureFormat format { get; private set; }
    public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
    {
        this.width = width; this.height = height; format = textureFormat; px = new Color32[width * height];
    }
    // There is no rendered frame, so the copied pixels are blank (opaque black).
    public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
    {
        for (int y = 0; y < (int)source.height; y++)
            for (int x = 0; x < (int)source.width; x++)
                if (destX + x < width && destY + y < height) px[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
    }
    public void Apply(bool updateMipmaps = true) { } // no GPU copy to upload

    public byte[] EncodeToPNG()
    {
        int n = format == TextureFormat.RGB24 ? 3 : 4, o = 0;
        var raw = new byte[(width * n + 1) * height];
        for (int y = height - 1; y >= 0; y--)
        {
            raw[o++] = 0;
            for (int x = 0; x < width; x++)
            {
                var c = px[y * width + x];
                raw[o++] = c.r; raw[o++] = c.g; raw[o++] = c.b;
                if (n == 4) raw[o++] = c.a;
            }
        }
        var z = new MemoryStream();
        using (var s = new ZLibStream(z, CompressionLevel.Fastest, true)) s.Write(raw);
        var m = new MemoryStream();
        m.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        var h = new byte[13];
        Put(h, 0, width); Put(h, 4, height); h[8] = 8; h[9] = (byte)(n == 4 ? 6 : 2);
        Chunk(m, "IHDR", h); Chunk(m, "IDAT", z.ToArray()); Chunk(m, "IEND", new byte[0]);
        return m.ToArray();
    }
    // Reads an 8-bit RGB or RGBA PNG into this texture (size and pixels); false for anything else.
    public bool LoadImage(byte[] data)
    {
        // Unity's LoadImage also decodes JPG files and other PNG bit depths and colour types,
        // which this stub rejects.
        int p = 8, w = 0, h = 0, n = 0;
        var idat = new MemoryStream();
        while (p + 8 <= data.Length)
        {
            int len = Get(data, p);
            string t = Encoding.ASCII.GetString(data, p + 4, 4);
            if (t == "IHDR")
            {
                w = Get(data, p + 8); h = Get(data, p + 12);
                n = data[p + 17] == 6 ? 4 : data[p + 17] == 2 ? 3 : 0;
                if (data[p + 16] != 8 || n == 0) return false;
            }
            else if (t == "IDAT") idat.Write(data, p + 8, len);
            p += 12 + len;
        }
        if (n == 0) return false;
        var raw = new MemoryStream();
        idat.Position = 0;
        using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
        var r = raw.ToArray();
        int st = w * n;
        byte[] prev = new byte[st], cur = new byte[st];
        width = w; height = h; format = n == 4 ? TextureFormat.RGBA32 : TextureFormat.RGB24; px = new Color32[w * h];
        for (int y = 0; y < h; y++)
        {
            int f = r[y * (st + 1)];
            Array.Copy(r, y * (st + 1) + 1, cur, 0, st);
            for (int i = 0; i < st; i++)
            {
                int a = i >= n ? cur[i - n] : 0, b = prev[i], c = i >= n ? prev[i - n] : 0, q = a + b - c;
                int pa = Math.Abs(q - a), pb = Math.Abs(q - b), pc = Math.Abs(q - c);
                cur[i] += (byte)(f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0);
            }
            for (int x = 0; x < w; x++) px[(h - 1 - y) * w + x] = new Color32(cur[x * n], cur[x * n + 1], cur[x * n + 2], n == 4 ? cur[x * n + 3] : (byte)255);
            (prev, cur) = (cur, prev);
        }
        return true;
    }
    static int Get(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
    static void Chunk(Stream m, string type, byte[] d)
    {
        var td = new byte[d.Length + 4];
        Encoding.ASCII.GetBytes(type, 0, 4, td, 0); d.CopyTo(td, 4);
        uint crc = 0xFFFFFFFF;
        foreach (var x in td) { crc ^= x; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
        var b = new byte[4];
        Put(b, 0, d.Length); m.Write(b); m.Write(td); Put(b, 0, (int)~crc); m.Write(b);
    }
}

public class Sprite : Object
{
    public Rect rect { get; private set; }
    /// <summary>
    /// Only the rect is kept; the texture, pivot and pixelsPerUnit are ignored, whereas a Unity
    /// sprite exposes them.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) => new Sprite { rect = rect };
}

public class Font : Object { }

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    /// <summary>
    /// Play, Pause and Stop do nothing in this stub, whereas Unity starts, pauses and stops the
    /// clip.
    /// </summary>
    public void Play() { }
    public void Pause() { }
    public void Stop() { }
}

// Filled by the host: each state's clip length in seconds and the animation-event method sent at its end.
public class RuntimeAnimatorController : Object
{
    internal readonly Dictionary<string, (float length, string endEvent)> clips = new();
    public void AddClip(string state, float length, string endEvent = null) => clips[state] = (length, endEvent);
}

// Play(state) runs the state's clip with the frames (while enabled and active) and sends its end event.
public class Animator : Behaviour
{
    public RuntimeAnimatorController runtimeAnimatorController;
    [NonSerialized] string state;
    [NonSerialized] float t;
    [NonSerialized] bool run;
    public void Play(string stateName)
    {
        if (runtimeAnimatorController == null || !runtimeAnimatorController.clips.ContainsKey(stateName)) { Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
        if (run && state == stateName) return;
        state = stateName; t = 0; run = true;
        if (!Engine.animators.Contains(this)) Engine.animators.Add(this);
    }
    internal void Tick(float dt)
    {
        if (!run || dead || !enabled || !go.activeInHierarchy || !go.Live) return;
        var c = runtimeAnimatorController.clips[state];
        if ((t += dt) < c.length - 1e-5f) return;
        run = false;
        if (c.endEvent != null) SendMessage(c.endEvent);
    }
}

public class Renderer : Behaviour
{
    public int sortingOrder;
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
    public Color color = Color.white;
}
