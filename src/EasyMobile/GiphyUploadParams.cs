#if EM_ADMOB
namespace EasyMobile
{
    public struct GiphyUploadParams
    {
        // A path to the image file on local device. This parameter must be set.
        public string localImagePath;

        // (Optional) A url for the source image.
        public string sourceImageUrl;

        // (Optional) Tags that will be used for future searches
        public string tags;

        // (Optional) The URL of the post. By gif-fy-ing your image you can use GIPHY’s metrics collection our APIs
        public string sourcePostUrl;

        // (Optional) Whether to make the uploaded GIF hidden so it wont show up in searches. The uploaded GIF will 
        // only be visible to the uploading user and can be shared via its Giphy link.
        public bool isHidden;
    }
}
#endif
