/*
 * Social sharing through ShareSDK. Start registers this object as the callback target and sets up
 * the SMS, Facebook, Twitter, Google+ and mail platforms. ShowShareMenu saves a screenshot and
 * opens the share menu. A successful share runs EnsurePostImage, which grants diamonds and gold
 * for only the first maxShareTime shares of each day and then saves the player data.
 */
using UnityEngine;
using System.Collections;
using System;
using cn.sharesdk.unity3d;

public class ShareSDKLogic : MonoSingleton<ShareSDKLogic> {
    void Start ()
    {
        // Share results are sent to the GameObject with this name, so the singleton's object must
        // be named to match.
        ShareSDK.setCallbackObjectName("ShareSDKLogic");
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");

        MyDebug.Debug.Log("000");
        // SMS and mail get a null config here, while the other platforms get key tables.
        ShareSDK.setPlatformConfig(PlatformType.SMS, null);
        Hashtable facebookConfig = new Hashtable();
        facebookConfig.Add("api_key", "YOUR_FACEBOOK_API_KEY");
        facebookConfig.Add("app_secret", "YOUR_FACEBOOK_APP_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.Facebook, facebookConfig);

        Hashtable twitterDevInfo = new Hashtable ();
        twitterDevInfo.Add ("consumer_key", "YOUR_TWITTER_CONSUMER_KEY");
        twitterDevInfo.Add ("consumer_secret", "YOUR_TWITTER_CONSUMER_SECRET");
        twitterDevInfo.Add ("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.Twitter, twitterDevInfo);

        Hashtable googleconfig = new Hashtable();
        googleconfig.Add("client_id", "YOUR_GOOGLE_CLIENT_ID");
        googleconfig.Add("client_secret", "YOUR_GOOGLE_CLIENT_SECRET");
        googleconfig.Add("redirect_uri", "https://play.google.com/store/apps/details?id=com.obmelin.crazydriller");
        ShareSDK.setPlatformConfig(PlatformType.GooglePlus, googleconfig);
        ShareSDK.setPlatformConfig(PlatformType.Mail, null);

    }

    public void ShowShareMenu(Texture2D texture)
    {
        // The file name is fixed, so each share overwrites the previous image.
        string textureFilePath = Application.persistentDataPath+"/0.png";
        System.IO.File.WriteAllBytes(textureFilePath, texture.EncodeToPNG());
        Hashtable content = new Hashtable();
        content[@"content"] = "http://share.example/crazydriller Can you get deeper?";
        content[@"image"] = textureFilePath;
        content[@"title"] = "Crazy Driller";
        content[@"description"] = "Crazy Driller";
        content[@"url"] = "https://play.google.com/store/apps/details?id=com.obmelin.crazydriller";
        // The content type is passed as the enum's numeric value in string form.
        content[@"type"] = Convert.ToString((int)ContentType.Image);
        content[@"siteUrl"] = "https://play.google.com/store/apps/details?id=com.obmelin.crazydriller";
        content[@"site"] = "Crazy Driller";
        ShareResultEvent result = new ShareResultEvent(ShareResultHandler);
        PlatformType[] publishPlatforms = new PlatformType[]{PlatformType.Twitter,PlatformType.Facebook,PlatformType.GooglePlus,PlatformType.WeChatMoments,PlatformType.Mail,PlatformType.SMS};
        // The menu is anchored at (100, 100) with an upward arrow, and ShareResultHandler receives
        // the outcome.
        ShareSDK.showShareMenu(publishPlatforms, content, 100, 100, MenuArrowDirection.Up, result);
    }

    void ShareResultHandler (ResponseState state, PlatformType type,Hashtable shareInfo, Hashtable error ,bool end) {
        // Only a success hides the share bubble and counts toward the daily reward; a failure or a
        // cancel just logs.
        if (state == ResponseState.Success){
            print ("share result :");
            Messenger.Broadcast("DisableShareBubble");
            EnsurePostImage();
        } else if (state == ResponseState.Fail){
            print ("fail! error code = " + error["error_code"]+"; error msg = " + error["error_msg"]);
        } else if (state == ResponseState.Cancel){
            print ("cancel !");
        }
    }

    void EnsurePostImage()
    {
        bool isFirst = false;
        string todayDate = Utils.GetTodayDate();
        // On the same day, a reward is given only while fewer than maxShareTime shares have been
        // counted. With a limit of 3, counts 0, 1 and 2 earn rewards, and the fourth share (count
        // 3) does not.
        if (MonoSingleton<PlayerInfo>.inst.player.LastShareDate == todayDate)
        {
            if (Constant.maxShareTime > MonoSingleton<PlayerInfo>.inst.player.ShareTime)
            {
                isFirst = true;
            }
        }
        else
        {
            // On a new day the date and counter reset, so the first share of the day is always
            // rewarded.
            MonoSingleton<PlayerInfo>.inst.player.LastShareDate = todayDate;
            MonoSingleton<PlayerInfo>.inst.player.ShareTime = 0;
            isFirst = true;
        }
        // Counted after the check, whether or not a reward was given.
        MonoSingleton<PlayerInfo>.inst.player.ShareTime++;
        if (isFirst)
        {
            EtceteraAndroid.showAlert(LanguageManager.inst.GetValue("shareSuccessTitle"),LanguageManager.inst.GetValue("shareSuccessMessage")+LanguageManager.inst.GetValue("shareGetDiamonds",Constant.shareDiamondReward,Constant.shareGoldReward),LanguageManager.inst.GetValue("OK"));
            MonoSingleton<PlayerInfo>.inst.player.Diamond += Constant.shareDiamondReward;
            MonoSingleton<PlayerInfo>.inst.player.Gold += Constant.shareGoldReward;
        }
        else
        {
            EtceteraAndroid.showAlert(LanguageManager.inst.GetValue("shareSuccessTitle"),LanguageManager.inst.GetValue("shareSuccessMessage"),LanguageManager.inst.GetValue("OK"));
        }
        // Saves the new date, the counter and any reward.
        MonoSingleton<PlayerInfo>.inst.SaveData();
    }

    public override void Release()
    {
    }
}
