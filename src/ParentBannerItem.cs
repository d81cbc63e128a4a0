/*
 * Holds one banner ad read from JSON. After reading, bracketed placeholders in its url are
 * replaced with query pairs built from the app's static data and the user's token.
 */
using UnityEngine;
using System;
using LitJson;

public class ParentBannerItem
{
     public string advId;
     public string type;
     public string url;
     public string picUrl;

     public ParentBannerItem()
     {

     }

     public void initFromJson(JsonData json)
     {
         advId = json["advId"].ToString();
         type = json["type"].ToString();
         // A null url becomes empty, and handleUrl then leaves it alone.
         url = json["url"] == null ? String.Empty : json["url"].ToString();
         picUrl = json["picUrl"].ToString();

         handleUrl();
     }

     /// <summary>
     /// Swaps the bracketed placeholders in the banner URL for query values.
     /// </summary>
     public void handleUrl()
     {
         if (url != null && url != String.Empty)
         {
             // Each placeholder becomes only the name=value pair, for example [channel] becomes
             // channel= followed by APP_CHANEL. Any ? or & separators must already be in the URL
             // around the placeholders.
             url = url.Replace("[channel]", "channel=" + ParentStaticData.getInstance().APP_CHANEL);
             url = url.Replace("[appversion]", "appversion=" + Application.version);
             url = url.Replace("[apptype]", "apptype=" + ParentStaticData.getInstance().App_Type);
             url = url.Replace("[ostype]", "ostype=" + ParentStaticData.getInstance().OS_Type);
             url = url.Replace("[token]", "token=" + ParentUser.getInstance().Token);
         }

     }
}
