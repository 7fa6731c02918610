/*
 * Email attachments that hand over their content as bytes plus a MIME type: either a PNG encoded
 * from a bitmap or plain UTF-8 text.
 */
using System.IO;
using System.Text;
using System.Threading.Tasks;

using Splat;

namespace Zenmerio.Common
{
	public class PngEmailAttachment: IEmailAttachment
	{
		public Splat.IBitmap Bitmap { get; set; }
		public string Filename { get; set; }
		public MemoryStream OutputStream { get; set; }
		public Task StreamTask { get; set; }

		public PngEmailAttachment(Splat.IBitmap bitmap, string filename)
		{
			Bitmap = bitmap;
			Filename = filename;
			var stream = new MemoryStream();
			OutputStream = stream;
			// Encoding starts right away as a task writing into the in-memory stream, with
			// float.MaxValue passed as the quality argument.
			var task = bitmap.Save(CompressedBitmapFormat.Png, float.MaxValue, stream);
			StreamTask = task;
		}

		public byte[] GetAttachmentData()
		{
			// Returns null until the encoding task has finished, so callers must wait on
			// StreamTask or try again. A faulted task also counts as completed.
			if (StreamTask.IsCompleted)
			{
				return OutputStream.ToArray();
			}
			return null;
		}

		public string GetMimeType() => "image/png";
	}


	public class TextEmailAttachment: IEmailAttachment, IDebugString
	{
		public string Content { get; set; }
		public string Filename { get; set; }

		#region implemented members of IEmailAttachment

		public string GetMimeType() => "text/plain";

		public byte[] GetAttachmentData()
		{
			// A null body gives an empty byte array.
			var content = Content ?? "";
			return Encoding.UTF8.GetBytes(content);
		}

		#endregion

		#region implemented abstract members of IDebugString

		public string ToDebugString()
		{
			// Shows the filename and the part of Content that SubstringToFirstOccurrence keeps for
			// a newline.
			return $"{Filename} text: \n{Content.SubstringToFirstOccurrence("\n")}";
		}

		#endregion

		public TextEmailAttachment(string filename, string content)
		{
			Content = content;
			Filename = filename;
		}
	}
}
