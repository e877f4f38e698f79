// Stand-in for the Unity engine: textures, sprites, materials, shaders and blits, holding their values and drawing nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
		Mirror = 2,
		MirrorOnce = 3
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		R16 = 9,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14,
		RHalf = 15,
		RGHalf = 16,
		RGBAHalf = 17,
		RFloat = 18,
		RGFloat = 19,
		RGBAFloat = 20
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Shadowmap = 3,
		RGB565 = 4,
		ARGB4444 = 5,
		ARGB1555 = 6,
		Default = 7,
		ARGB2101010 = 8,
		DefaultHDR = 9,
		ARGBFloat = 11,
		RGFloat = 12,
		RGHalf = 13,
		RFloat = 14,
		RHalf = 15,
		R8 = 16
	}

	public enum RenderTextureReadWrite
	{
		Default = 0,
		Linear = 1,
		sRGB = 2
	}

	public class Texture : Object
	{
		protected int width_;
		protected int height_;

		public virtual int width { get { return width_; } set { width_ = value; } }
		public virtual int height { get { return height_; } set { height_ = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
		public int anisoLevel { get; set; } = 1;
		public Vector2 texelSize { get { return new Vector2(width_ > 0 ? 1f / width_ : 0f, height_ > 0 ? 1f / height_ : 0f); } }
	}

	public class Texture2D : Texture
	{
		private Color[] pixels_;

		public TextureFormat format { get; private set; }
		public int mipmapCount { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			width_ = Math.Max(0, width);
			height_ = Math.Max(0, height);
			format = textureFormat;
			mipmapCount = mipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width_, height_)), 2)) : 1;
			pixels_ = new Color[width_ * height_];
		}

		public override int width { get { return width_; } set { throw new NotSupportedException("Texture2D width is fixed; use Resize."); } }
		public override int height { get { return height_; } set { throw new NotSupportedException("Texture2D height is fixed; use Resize."); } }

		private int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % width_) + width_) % width_;
				y = ((y % height_) + height_) % height_;
			}
			else
			{
				x = Math.Clamp(x, 0, width_ - 1);
				y = Math.Clamp(y, 0, height_ - 1);
			}
			return y * width_ + x;
		}

		public Color GetPixel(int x, int y)
		{
			if (pixels_.Length == 0)
			{
				return new Color(0f, 0f, 0f, 0f);
			}
			return pixels_[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width_ || y >= height_)
			{
				return;
			}
			pixels_[y * width_ + x] = color;
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels_.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] result = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; ++j)
			{
				for (int i = 0; i < blockWidth; ++i)
				{
					result[j * blockWidth + i] = GetPixel(x + i, y + j);
				}
			}
			return result;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length < pixels_.Length)
			{
				throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture.");
			}
			Array.Copy(colors, pixels_, pixels_.Length);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; ++j)
			{
				for (int i = 0; i < blockWidth; ++i)
				{
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
				}
			}
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		/// <summary>
		/// Apply does nothing in this stub and makeNoLongerReadable is ignored, so GetPixel and
		/// GetPixels keep working afterwards. In Unity, Apply uploads the pixels to the GPU, and a
		/// texture made no longer readable refuses later pixel reads.
		/// </summary>
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		// Copies from RenderTexture.active; the stand-in renders nothing, so a render texture holds the pixels blitted into it.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture active = RenderTexture.active;
			int w = (int)source.width;
			int h = (int)source.height;
			for (int j = 0; j < h; ++j)
			{
				for (int i = 0; i < w; ++i)
				{
					int sx = (int)source.x + i;
					int sy = (int)source.y + j;
					// With no active render texture, this stub fills opaque black, while Unity
					// reads from the screen's back buffer.
					Color c = active != null ? active.GetStoredPixel(sx, sy) : new Color(0f, 0f, 0f, 1f);
					SetPixel(destX + i, destY + j, c);
				}
			}
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			ReadPixels(source, destX, destY);
		}

		public byte[] EncodeToPNG()
		{
			return PngWriter.Encode(width_, height_, pixels_);
		}
	}

	// Writes 8-bit RGBA PNG files (stored rows top to bottom, as the PNG format wants).
	internal static class PngWriter
	{
		private static uint[] crc_table_;

		public static byte[] Encode(int width, int height, Color[] pixels)
		{
			byte[] raw = new byte[(width * 4 + 1) * height];
			int k = 0;
			for (int y = height - 1; y >= 0; --y)
			{
				raw[k++] = 0;
				for (int x = 0; x < width; ++x)
				{
					Color32 c = pixels[y * width + x];
					raw[k++] = c.r;
					raw[k++] = c.g;
					raw[k++] = c.b;
					raw[k++] = c.a;
				}
			}
			byte[] compressed;
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
				{
					z.Write(raw, 0, raw.Length);
				}
				compressed = ms.ToArray();
			}
			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] header = new byte[13];
				WriteBigEndian(header, 0, (uint)width);
				WriteBigEndian(header, 4, (uint)height);
				header[8] = 8;
				header[9] = 6;
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", compressed);
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		private static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static void WriteChunk(Stream stream, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, (uint)data.Length);
			stream.Write(length, 0, 4);
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; ++i)
			{
				body[i] = (byte)type[i];
			}
			Array.Copy(data, 0, body, 4, data.Length);
			stream.Write(body, 0, body.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, Crc(body));
			stream.Write(crc, 0, 4);
		}

		private static uint Crc(byte[] data)
		{
			if (crc_table_ == null)
			{
				crc_table_ = new uint[256];
				for (uint n = 0; n < 256; ++n)
				{
					uint c = n;
					for (int b = 0; b < 8; ++b)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					crc_table_[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = 0; i < data.Length; ++i)
			{
				crc = crc_table_[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}

	public class RenderTexture : Texture
	{
		private static readonly List<RenderTexture> temporary_pool_ = new List<RenderTexture>();
		private Color[] stored_;
		private bool is_temporary_in_use_;
		private bool is_created_;

		public static RenderTexture active { get; set; }

		public RenderTextureFormat format { get; set; }
		public int depth { get; set; }
		public int antiAliasing { get; set; } = 1;
		public bool useMipMap { get; set; }
		public bool autoGenerateMips { get; set; } = true;
		public bool enableRandomWrite { get; set; }

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
		{
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			width_ = width;
			height_ = height;
			this.depth = depth;
			this.format = format;
		}

		/// <summary>
		/// readWrite is ignored here. In Unity it decides whether the texture is treated as linear
		/// or sRGB.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth, format)
		{
		}

		/// <summary>
		/// Only size, depth and format are taken from other. Unity copies the whole descriptor, but
		/// here antiAliasing, useMipMap and the other settings stay at their defaults.
		/// </summary>
		public RenderTexture(RenderTexture other) : this(other.width, other.height, other.depth, other.format)
		{
		}

		public bool Create()
		{
			is_created_ = true;
			return true;
		}

		public bool IsCreated()
		{
			return is_created_;
		}

		public void Release()
		{
			is_created_ = false;
			stored_ = null;
		}

		/// <summary>
		/// In Unity this only marks the contents as undefined. Here the stored pixels are dropped,
		/// so a later ReadPixels from this texture gives opaque black.
		/// </summary>
		public void DiscardContents()
		{
			stored_ = null;
		}

		public static RenderTexture GetTemporary(int width, int height)
		{
			return GetTemporary(width, height, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			return GetTemporary(width, height, depthBuffer, format, RenderTextureReadWrite.Default, 1);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			return GetTemporary(width, height, depthBuffer, format, readWrite, 1);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
		{
			// readWrite takes no part in the match. The pool only grows: Unity frees temporary
			// textures left unused for a few frames, but this list keeps every texture it creates.
			for (int i = 0; i < temporary_pool_.Count; ++i)
			{
				RenderTexture candidate = temporary_pool_[i];
				if (!candidate.is_temporary_in_use_ && candidate.width_ == width && candidate.height_ == height
					&& candidate.depth == depthBuffer && candidate.format == format && candidate.antiAliasing == antiAliasing)
				{
					candidate.is_temporary_in_use_ = true;
					candidate.filterMode = FilterMode.Bilinear;
					candidate.wrapMode = TextureWrapMode.Repeat;
					return candidate;
				}
			}
			RenderTexture created = new RenderTexture(width, height, depthBuffer, format);
			created.antiAliasing = antiAliasing;
			created.is_temporary_in_use_ = true;
			created.Create();
			temporary_pool_.Add(created);
			return created;
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null)
			{
				temp.is_temporary_in_use_ = false;
			}
		}

		internal Color GetStoredPixel(int x, int y)
		{
			if (stored_ == null || x < 0 || y < 0 || x >= width_ || y >= height_)
			{
				return new Color(0f, 0f, 0f, 1f);
			}
			return stored_[y * width_ + x];
		}

		internal void StoreFrom(Texture source)
		{
			Texture2D tex = source as Texture2D;
			RenderTexture rt = source as RenderTexture;
			if (tex == null && (rt == null || rt.stored_ == null))
			{
				stored_ = null;
				return;
			}
			stored_ = new Color[width_ * height_];
			for (int y = 0; y < height_; ++y)
			{
				for (int x = 0; x < width_; ++x)
				{
					// Each destination texel samples the nearest source pixel at its center,
					// whatever the source's filterMode. No material shader runs. Unity samples
					// with the texture's filter and runs the material.
					float u = width_ > 0 ? (x + 0.5f) / width_ : 0f;
					float v = height_ > 0 ? (y + 0.5f) / height_ : 0f;
					int sx = (int)(u * source.width);
					int sy = (int)(v * source.height);
					stored_[y * width_ + x] = tex != null ? tex.GetPixel(sx, sy) : rt.GetStoredPixel(sx, sy);
				}
			}
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector4 border { get; private set; }
		public Texture2D associatedAlphaSplitTexture { get { return null; } }
		public bool packed { get { return false; } }

		/// <summary>
		/// Built from the full rect and the pivot in pixels, with meshType and extrude ignored. For
		/// example, a 200x100 rect with pivot (0.5, 0.5) and 100 pixels per unit gives center (0,
		/// 0) and size (2, 1). In Unity, a Tight sprite's bounds follow its generated mesh, which
		/// can trim transparent edges.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);
				Vector2 center = new Vector2((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit);
				return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
			}
		}

		private Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
		}

		// pivot is given relative to the rect (0..1) and kept in pixels, as the engine does.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			if (texture == null)
			{
				return null;
			}
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.pixelsPerUnit = pixelsPerUnit <= 0f ? 100f : pixelsPerUnit;
			sprite.border = border;
			return sprite;
		}
	}

	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, int> property_ids_ = new Dictionary<string, int>();
		private static readonly List<string> property_names_ = new List<string>();
		private static readonly Dictionary<string, Shader> found_ = new Dictionary<string, Shader>();
		internal static readonly MaterialPropertyBlock sGlobals = new MaterialPropertyBlock();

		public int maximumLOD { get; set; } = -1;
		/// <summary>
		/// Always true here. Unity reports whether the shader can run on the current hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
		public int renderQueue { get; set; } = 2000;

		public static int PropertyToID(string name)
		{
			if (name == null)
			{
				name = string.Empty;
			}
			lock (property_ids_)
			{
				int id;
				if (!property_ids_.TryGetValue(name, out id))
				{
					id = property_names_.Count;
					property_names_.Add(name);
					property_ids_.Add(name, id);
				}
				return id;
			}
		}

		internal static string IDToName(int id)
		{
			lock (property_ids_)
			{
				return id >= 0 && id < property_names_.Count ? property_names_[id] : null;
			}
		}

		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			Shader shader;
			// Any non-empty name yields a shader, created on first use and then cached. Unity
			// returns null for a shader it cannot find.
			if (!found_.TryGetValue(name, out shader) || shader == null)
			{
				shader = new Shader();
				shader.name = name;
				found_[name] = shader;
			}
			return shader;
		}

		public static void SetGlobalFloat(string name, float value) { sGlobals.SetFloat(name, value); }
		public static void SetGlobalFloat(int nameID, float value) { sGlobals.SetFloat(nameID, value); }
		public static void SetGlobalInt(string name, int value) { sGlobals.SetInt(name, value); }
		public static void SetGlobalInt(int nameID, int value) { sGlobals.SetInt(nameID, value); }
		public static void SetGlobalColor(string name, Color value) { sGlobals.SetColor(name, value); }
		public static void SetGlobalColor(int nameID, Color value) { sGlobals.SetColor(nameID, value); }
		public static void SetGlobalVector(string name, Vector4 value) { sGlobals.SetVector(name, value); }
		public static void SetGlobalVector(int nameID, Vector4 value) { sGlobals.SetVector(nameID, value); }
		public static void SetGlobalTexture(string name, Texture value) { sGlobals.SetTexture(name, value); }
		public static void SetGlobalTexture(int nameID, Texture value) { sGlobals.SetTexture(nameID, value); }
		public static void SetGlobalMatrix(string name, Matrix4x4 value) { sGlobals.SetMatrix(name, value); }
		public static void SetGlobalMatrix(int nameID, Matrix4x4 value) { sGlobals.SetMatrix(nameID, value); }
		public static void SetGlobalFloatArray(string name, float[] values) { sGlobals.SetFloatArray(name, values); }
		public static void SetGlobalFloatArray(string name, List<float> values) { sGlobals.SetFloatArray(name, values.ToArray()); }
		public static void SetGlobalVectorArray(string name, Vector4[] values) { sGlobals.SetVectorArray(name, values); }
		public static void SetGlobalVectorArray(int nameID, Vector4[] values) { sGlobals.SetVectorArray(nameID, values); }
		public static void SetGlobalVectorArray(string name, List<Vector4> values) { sGlobals.SetVectorArray(name, values.ToArray()); }
		public static float GetGlobalFloat(string name) { return sGlobals.GetFloat(name); }
		public static float GetGlobalFloat(int nameID) { return sGlobals.GetFloat(nameID); }
		public static int GetGlobalInt(string name) { return sGlobals.GetInt(name); }
		public static Color GetGlobalColor(string name) { return sGlobals.GetColor(name); }
		public static Vector4 GetGlobalVector(string name) { return sGlobals.GetVector(name); }
		public static Texture GetGlobalTexture(string name) { return sGlobals.GetTexture(name); }
		public static Matrix4x4 GetGlobalMatrix(string name) { return sGlobals.GetMatrix(name); }
		public static Vector4[] GetGlobalVectorArray(string name) { return sGlobals.GetVectorArray(name); }

	}

	// Shader property values keyed by property id; shared by Material and MaterialPropertyBlock.
	internal sealed class ShaderProperties
	{
		public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		public readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
		public readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
		public readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();
		public readonly Dictionary<int, Matrix4x4> matrices = new Dictionary<int, Matrix4x4>();
		public readonly Dictionary<int, float[]> float_arrays = new Dictionary<int, float[]>();
		public readonly Dictionary<int, Vector4[]> vector_arrays = new Dictionary<int, Vector4[]>();
		public readonly Dictionary<int, Vector2> texture_offsets = new Dictionary<int, Vector2>();
		public readonly Dictionary<int, Vector2> texture_scales = new Dictionary<int, Vector2>();

		public bool IsEmpty
		{
			get
			{
				return floats.Count == 0 && vectors.Count == 0 && colors.Count == 0 && textures.Count == 0
					&& matrices.Count == 0 && float_arrays.Count == 0 && vector_arrays.Count == 0;
			}
		}

		public bool Has(int id)
		{
			return floats.ContainsKey(id) || vectors.ContainsKey(id) || colors.ContainsKey(id) || textures.ContainsKey(id)
				|| matrices.ContainsKey(id) || float_arrays.ContainsKey(id) || vector_arrays.ContainsKey(id);
		}

		public void Clear()
		{
			floats.Clear();
			vectors.Clear();
			colors.Clear();
			textures.Clear();
			matrices.Clear();
			float_arrays.Clear();
			vector_arrays.Clear();
			texture_offsets.Clear();
			texture_scales.Clear();
		}

		public void CopyFrom(ShaderProperties other)
		{
			Clear();
			foreach (KeyValuePair<int, float> p in other.floats) floats[p.Key] = p.Value;
			foreach (KeyValuePair<int, Vector4> p in other.vectors) vectors[p.Key] = p.Value;
			foreach (KeyValuePair<int, Color> p in other.colors) colors[p.Key] = p.Value;
			foreach (KeyValuePair<int, Texture> p in other.textures) textures[p.Key] = p.Value;
			foreach (KeyValuePair<int, Matrix4x4> p in other.matrices) matrices[p.Key] = p.Value;
			foreach (KeyValuePair<int, float[]> p in other.float_arrays) float_arrays[p.Key] = (float[])p.Value.Clone();
			foreach (KeyValuePair<int, Vector4[]> p in other.vector_arrays) vector_arrays[p.Key] = (Vector4[])p.Value.Clone();
			foreach (KeyValuePair<int, Vector2> p in other.texture_offsets) texture_offsets[p.Key] = p.Value;
			foreach (KeyValuePair<int, Vector2> p in other.texture_scales) texture_scales[p.Key] = p.Value;
		}

		public void SetFloat(int id, float value) { floats[id] = value; }
		public void SetColor(int id, Color value) { colors[id] = value; vectors.Remove(id); }
		public void SetVector(int id, Vector4 value) { vectors[id] = value; colors.Remove(id); }

		public float GetFloat(int id)
		{
			float value;
			return floats.TryGetValue(id, out value) ? value : 0f;
		}

		public Color GetColor(int id)
		{
			Color color;
			if (colors.TryGetValue(id, out color))
			{
				return color;
			}
			Vector4 v;
			if (vectors.TryGetValue(id, out v))
			{
				return new Color(v.x, v.y, v.z, v.w);
			}
			return new Color(0f, 0f, 0f, 0f);
		}

		public Vector4 GetVector(int id)
		{
			Vector4 v;
			if (vectors.TryGetValue(id, out v))
			{
				return v;
			}
			Color c;
			if (colors.TryGetValue(id, out c))
			{
				return new Vector4(c.r, c.g, c.b, c.a);
			}
			return Vector4.zero;
		}

		public Texture GetTexture(int id)
		{
			Texture t;
			return textures.TryGetValue(id, out t) ? t : null;
		}

		public Matrix4x4 GetMatrix(int id)
		{
			Matrix4x4 m;
			return matrices.TryGetValue(id, out m) ? m : Matrix4x4.identity;
		}
	}

	public class Material : Object
	{
		internal readonly ShaderProperties properties_ = new ShaderProperties();
		private readonly HashSet<string> keywords_ = new HashSet<string>();
		private int render_queue_ = -1;

		public Shader shader { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : string.Empty;
		}

		public Material(Material source)
		{
			if (source != null)
			{
				shader = source.shader;
				name = source.name;
				CopyPropertiesFromMaterial(source);
			}
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public int renderQueue { get { return render_queue_ >= 0 ? render_queue_ : (shader != null ? shader.renderQueue : 2000); } set { render_queue_ = value; } }
		public string[] shaderKeywords { get { return new List<string>(keywords_).ToArray(); } set { keywords_.Clear(); if (value != null) { foreach (string k in value) keywords_.Add(k); } } }
		public bool enableInstancing { get; set; }

		public void SetFloat(string name, float value) { properties_.SetFloat(Shader.PropertyToID(name), value); }
		public void SetFloat(int nameID, float value) { properties_.SetFloat(nameID, value); }
		public float GetFloat(string name) { return properties_.GetFloat(Shader.PropertyToID(name)); }
		public float GetFloat(int nameID) { return properties_.GetFloat(nameID); }
		public void SetInt(string name, int value) { properties_.SetFloat(Shader.PropertyToID(name), value); }
		public void SetInt(int nameID, int value) { properties_.SetFloat(nameID, value); }
		public int GetInt(string name) { return (int)properties_.GetFloat(Shader.PropertyToID(name)); }
		public int GetInt(int nameID) { return (int)properties_.GetFloat(nameID); }
		public void SetColor(string name, Color value) { properties_.SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int nameID, Color value) { properties_.SetColor(nameID, value); }
		public Color GetColor(string name) { return properties_.GetColor(Shader.PropertyToID(name)); }
		public Color GetColor(int nameID) { return properties_.GetColor(nameID); }
		public void SetVector(string name, Vector4 value) { properties_.SetVector(Shader.PropertyToID(name), value); }
		public void SetVector(int nameID, Vector4 value) { properties_.SetVector(nameID, value); }
		public Vector4 GetVector(string name) { return properties_.GetVector(Shader.PropertyToID(name)); }
		public Vector4 GetVector(int nameID) { return properties_.GetVector(nameID); }
		public void SetTexture(string name, Texture value) { properties_.textures[Shader.PropertyToID(name)] = value; }
		public void SetTexture(int nameID, Texture value) { properties_.textures[nameID] = value; }
		public Texture GetTexture(string name) { return properties_.GetTexture(Shader.PropertyToID(name)); }
		public Texture GetTexture(int nameID) { return properties_.GetTexture(nameID); }
		public void SetMatrix(string name, Matrix4x4 value) { properties_.matrices[Shader.PropertyToID(name)] = value; }
		public void SetMatrix(int nameID, Matrix4x4 value) { properties_.matrices[nameID] = value; }
		public Matrix4x4 GetMatrix(string name) { return properties_.GetMatrix(Shader.PropertyToID(name)); }
		public Matrix4x4 GetMatrix(int nameID) { return properties_.GetMatrix(nameID); }
		public void SetFloatArray(string name, float[] values) { properties_.float_arrays[Shader.PropertyToID(name)] = (float[])values.Clone(); }
		public void SetVectorArray(string name, Vector4[] values) { properties_.vector_arrays[Shader.PropertyToID(name)] = (Vector4[])values.Clone(); }
		public void SetVectorArray(string name, List<Vector4> values) { properties_.vector_arrays[Shader.PropertyToID(name)] = values.ToArray(); }
		public void SetTextureOffset(string name, Vector2 value) { properties_.texture_offsets[Shader.PropertyToID(name)] = value; }
		public void SetTextureScale(string name, Vector2 value) { properties_.texture_scales[Shader.PropertyToID(name)] = value; }

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return properties_.texture_offsets.TryGetValue(Shader.PropertyToID(name), out v) ? v : Vector2.zero;
		}

		public Vector2 GetTextureScale(string name)
		{
			Vector2 v;
			return properties_.texture_scales.TryGetValue(Shader.PropertyToID(name), out v) ? v : Vector2.one;
		}

		/// <summary>
		/// True only once a value with that id has been set on this material; texture offsets and
		/// scales don't count. Unity's HasProperty asks whether the shader declares the property.
		/// Its getters then return the shader's defaults, where this stub gives zero, transparent
		/// black or null.
		/// </summary>
		public bool HasProperty(string name) { return properties_.Has(Shader.PropertyToID(name)); }
		public bool HasProperty(int nameID) { return properties_.Has(nameID); }
		public void EnableKeyword(string keyword) { keywords_.Add(keyword); }
		public void DisableKeyword(string keyword) { keywords_.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return keywords_.Contains(keyword); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			if (mat == null)
			{
				throw new ArgumentNullException("mat");
			}
			properties_.CopyFrom(mat.properties_);
			keywords_.Clear();
			foreach (string k in mat.keywords_)
			{
				keywords_.Add(k);
			}
			render_queue_ = mat.render_queue_;
		}

	}

	public sealed class MaterialPropertyBlock
	{
		internal readonly ShaderProperties properties_ = new ShaderProperties();

		public bool isEmpty { get { return properties_.IsEmpty; } }

		public void Clear() { properties_.Clear(); }
		public void SetFloat(string name, float value) { properties_.SetFloat(Shader.PropertyToID(name), value); }
		public void SetFloat(int nameID, float value) { properties_.SetFloat(nameID, value); }
		public float GetFloat(string name) { return properties_.GetFloat(Shader.PropertyToID(name)); }
		public float GetFloat(int nameID) { return properties_.GetFloat(nameID); }
		public void SetInt(string name, int value) { properties_.SetFloat(Shader.PropertyToID(name), value); }
		public void SetInt(int nameID, int value) { properties_.SetFloat(nameID, value); }
		public int GetInt(string name) { return (int)properties_.GetFloat(Shader.PropertyToID(name)); }
		public int GetInt(int nameID) { return (int)properties_.GetFloat(nameID); }
		public void SetColor(string name, Color value) { properties_.SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int nameID, Color value) { properties_.SetColor(nameID, value); }
		public Color GetColor(string name) { return properties_.GetColor(Shader.PropertyToID(name)); }
		public Color GetColor(int nameID) { return properties_.GetColor(nameID); }
		public void SetVector(string name, Vector4 value) { properties_.SetVector(Shader.PropertyToID(name), value); }
		public void SetVector(int nameID, Vector4 value) { properties_.SetVector(nameID, value); }
		public Vector4 GetVector(string name) { return properties_.GetVector(Shader.PropertyToID(name)); }
		public Vector4 GetVector(int nameID) { return properties_.GetVector(nameID); }
		public void SetTexture(string name, Texture value) { properties_.textures[Shader.PropertyToID(name)] = value; }
		public void SetTexture(int nameID, Texture value) { properties_.textures[nameID] = value; }
		public Texture GetTexture(string name) { return properties_.GetTexture(Shader.PropertyToID(name)); }
		public Texture GetTexture(int nameID) { return properties_.GetTexture(nameID); }
		public void SetMatrix(string name, Matrix4x4 value) { properties_.matrices[Shader.PropertyToID(name)] = value; }
		public void SetMatrix(int nameID, Matrix4x4 value) { properties_.matrices[nameID] = value; }
		public Matrix4x4 GetMatrix(string name) { return properties_.GetMatrix(Shader.PropertyToID(name)); }
		public Matrix4x4 GetMatrix(int nameID) { return properties_.GetMatrix(nameID); }
		public void SetFloatArray(string name, float[] values) { properties_.float_arrays[Shader.PropertyToID(name)] = (float[])values.Clone(); }
		public void SetFloatArray(int nameID, float[] values) { properties_.float_arrays[nameID] = (float[])values.Clone(); }
		public void SetVectorArray(string name, Vector4[] values) { properties_.vector_arrays[Shader.PropertyToID(name)] = (Vector4[])values.Clone(); }
		public void SetVectorArray(int nameID, Vector4[] values) { properties_.vector_arrays[nameID] = (Vector4[])values.Clone(); }

		public Vector4[] GetVectorArray(string name)
		{
			Vector4[] values;
			return properties_.vector_arrays.TryGetValue(Shader.PropertyToID(name), out values) ? (Vector4[])values.Clone() : null;
		}

		internal void CopyFrom(MaterialPropertyBlock other)
		{
			properties_.CopyFrom(other.properties_);
		}
	}

	public static class Graphics
	{
		// Nothing is drawn; a blit carries the source's pixels into a destination render texture so ReadPixels sees them.
		public static void Blit(Texture source, RenderTexture dest)
		{
			// A null dest does nothing here, while Unity draws to the screen. This stub also
			// leaves RenderTexture.active unchanged, where Unity sets it to dest.
			if (dest != null && source != null)
			{
				dest.StoreFrom(source);
			}
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			Blit(source, dest, mat, -1);
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
		{
			// The material only receives source as its main texture. pass is ignored, and the
			// material has no effect on the pixels stored in dest.
			if (mat != null && source != null)
			{
				mat.mainTexture = source;
			}
			Blit(source, dest);
		}

		public static void Blit(Texture source, Material mat)
		{
			Blit(source, null, mat, -1);
		}

		public static void Blit(Texture source, Material mat, int pass)
		{
			Blit(source, null, mat, pass);
		}
	}

	public class TextAsset : Object
	{
		private readonly byte[] bytes_;

		public TextAsset() : this(string.Empty)
		{
		}

		public TextAsset(string text)
		{
			bytes_ = System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty);
		}

		internal TextAsset(byte[] bytes)
		{
			bytes_ = bytes ?? new byte[0];
		}

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes_); } }
		public byte[] bytes { get { return (byte[])bytes_.Clone(); } }

		public override string ToString()
		{
			return text;
		}
	}

	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		public Material material { get; set; }
		public string[] fontNames { get; set; }
	}
}
