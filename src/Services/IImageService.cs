/*
 * Declares resizing of raw image bytes to a given width and height.
 */
namespace ZalriVo.DeviceCheck.Services
{
    public interface IImageService
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
