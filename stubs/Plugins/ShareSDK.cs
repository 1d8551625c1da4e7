// Stand-in for the ShareSDK plug-in (namespace cn.sharesdk.unity3d): the share menu answers
// Success when content["image"] names an existing file, else Fail with an error code and message.
using System.Collections;
using System.IO;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SMS, Mail, Facebook, Twitter, GooglePlus, WeChatMoments }
    public enum ContentType { Image }
    public enum MenuArrowDirection { Up }
    public enum ResponseState { Success, Fail, Cancel }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public static class ShareSDK
    {
        public static void setCallbackObjectName(string name)
        {
        }

        public static void open(string key)
        {
        }

        public static void setPlatformConfig(PlatformType type, Hashtable config)
        {
        }

        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
        {
            string image = content["image"] as string;
            if (image != null && File.Exists(image))
            {
                // No menu is shown and Cancel never comes back: the answer arrives at once for the
                // first listed platform.
                resultHandler(ResponseState.Success, types[0], content, null, true);
                return;
            }
            Hashtable error = new Hashtable();
            error["error_code"] = 404;
            error["error_msg"] = "image file not found: " + image;
            resultHandler(ResponseState.Fail, types[0], null, error, true);
        }
    }
}
