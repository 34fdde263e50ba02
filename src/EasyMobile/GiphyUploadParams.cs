/*
 * Plain fields for a Giphy upload; unset strings are null and isHidden is false.
 */
namespace EasyMobile
{
  public struct GiphyUploadParams
  {
    public string localImagePath;
    public string sourceImageUrl;
    public string tags;
    public string sourcePostUrl;
    public bool isHidden;
  }
}
