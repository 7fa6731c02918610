/*
 * Attachment data with a MIME type and a settable filename.
 */
namespace Zenmerio.Common
{
    public interface IEmailAttachment
    {
        string GetMimeType();
        string Filename { get; set; }
        byte[] GetAttachmentData();
    }
}
