// Stand-in for the bitmap types of Splat (IBitmap, IBitmapLoader, CompressedBitmapFormat), which
// the served Splat packages no longer carry: only the members the project calls. BitmapLoader
// itself is the project's own (006 Splat/BitmapLoader.cs); the platform loader and the
// ToNative/FromNative conversions belong to the Android stand-in.
using System.IO;
using System.Threading.Tasks;

namespace Splat
{
	/// <summary>
	/// The encodings a bitmap can be saved in.
	/// </summary>
	public enum CompressedBitmapFormat
	{
		Png,
		Jpeg,
	}

	/// <summary>
	/// A platform bitmap, sized in pixels.
	/// </summary>
	public interface IBitmap
	{
		float Width { get; }
		float Height { get; }

		/// <summary>
		/// Encodes the bitmap into target; quality (0 to 1) matters only for lossy formats.
		/// </summary>
		Task Save(CompressedBitmapFormat format, float quality, Stream target);
	}

	/// <summary>
	/// Decodes bitmaps on a platform.
	/// </summary>
	public interface IBitmapLoader
	{
		/// <summary>
		/// Decodes an image stream, scaled to the desired size where one is given.
		/// </summary>
		Task<IBitmap> Load(Stream sourceStream, float? desiredWidth, float? desiredHeight);
	}
}
