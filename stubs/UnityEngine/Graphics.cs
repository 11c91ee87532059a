// Stand-in for the Unity engine, not Unity itself: textures, sprites, meshes, the webcam and WWW.
// Nothing is rendered: a texture holds its pixels, the screen reads back blank, and the webcam
// device is a stand-in with no picture.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
		protected int w, h;

		public virtual int width => w;
		public virtual int height => h;
	}

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height) => Resize(width, height);

		/// <summary>
		/// The format and mipChain arguments are ignored here, whereas Unity builds the texture in
		/// that format and with mipmaps when mipChain is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		internal void Resize(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();

		public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

		/// <summary>
		/// Empty in this stub; Unity uploads the changed pixels to the GPU here, but this stub has
		/// no GPU copy, so the pixels array is already final.
		/// </summary>
		public void Apply()
		{
		}

		// Nothing is rendered, so the screen reads back black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = destY; y < Math.Min(h, destY + (int)source.height); y++)
			{
				for (int x = destX; x < Math.Min(w, destX + (int)source.width); x++)
					pixels[y * w + x] = Color.black;
			}
		}

		// An 8-bit RGBA PNG, its first row the texture's top one.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color c = pixels[y * w + x];
					foreach (float v in new[] { c.r, c.g, c.b, c.a })
						raw.WriteByte((byte)Math.Round(Math.Clamp(v, 0, 1) * 255));
				}
			}
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
				raw.WriteTo(z);
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, w);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
			header[8] = 8;
			header[9] = 6;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", compressed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(typed);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			png.Write(number);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		private Sprite()
		{
		}

		/// <summary>
		/// The rect and pivot are ignored, so the sprite always covers the whole texture, whereas
		/// Unity cuts the sprite from rect and places its origin at pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class MeshRenderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	// A stand-in camera feed: 16x16 until the first frame after Play, then the requested size.
	public class WebCamTexture : Texture
	{
		private readonly int requestedWidth = 640, requestedHeight = 480;
		private int playFrame = -1;

		public static WebCamDevice[] devices => Enumerable.Range(0, World.WebCamCount).Select(i => new WebCamDevice { name = "Camera " + i }).ToArray();

		public string deviceName { get; }
		public bool isPlaying { get; private set; }

		public WebCamTexture(string deviceName) => this.deviceName = deviceName;

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) : this(deviceName)
		{
			this.requestedWidth = requestedWidth;
			this.requestedHeight = requestedHeight;
		}

		private bool feeding => playFrame >= 0 && World.frame > playFrame;

		public override int width => feeding ? requestedWidth : 16;
		public override int height => feeding ? requestedHeight : 16;

		public void Play()
		{
			isPlaying = true;
			if (playFrame < 0)
				playFrame = World.frame;
		}

		public void Pause() => isPlaying = false;

		public void Stop() => isPlaying = false;
	}

	// A real HTTP GET; World.Redirects may point the address at another base address.
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task download;
		private byte[] data = new byte[0];
		private string failure;

		public WWW(string url) => download = Fetch(World.Redirect(url));

		private async Task Fetch(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				data = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone => download.IsCompleted;

		public byte[] bytes
		{
			get
			{
				download.Wait();
				return data;
			}
		}

		public string text => Encoding.UTF8.GetString(bytes);

		public string error
		{
			get
			{
				download.Wait();
				return failure;
			}
		}

		// Sizes the texture to the PNG's own width and height; the picture itself is not decoded.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			texture.Resize(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
		}
	}
}
