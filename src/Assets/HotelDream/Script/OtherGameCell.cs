/*
 * Shows one entry of a list of other games, setting its name text and an icon sprite from
 * Resources, and when clicked opens a link picked by Game.Instance.PlatformType.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherGameCell : MonoBehaviour
{
    GameType gametype;

    public string gamename;
    public string iconfile;
    public string url_tap;
    public string url_haoyou;
    public string url_ios;

    public void UpdateInfo()
    {
        Text nameT = transform.Find("name").GetComponent<Text>();
        nameT.text = gamename;

        // The path is othergame/ plus iconfile, so iconfile abc gives othergame/abc; the icon
        // sprite becomes null when no sprite is found there.
        string filename = string.Format("{0}{1}", "othergame/",iconfile);
        Sprite spr = Resources.Load(filename , typeof(Sprite)) as Sprite;
        Image icon = transform.Find("icon").GetComponent<Image>();
        icon.sprite = spr;
    }

    public void ClickEvent()
    {
        MyPlatformType platype = Game.Instance.PlatformType;
        string openStr = string.Empty; 
        switch (platype)
        {
            case MyPlatformType.Platform_Tap:
                openStr = url_tap;
                break;
            case MyPlatformType.Platform_Ios:
                openStr = url_ios;
                break;
            case MyPlatformType.Platform_haouyou:
                openStr = url_haoyou;
                break;
            case MyPlatformType.Platform_4399:
                openStr = url_tap;
                break;
        }
        // Platforms without a case, and an empty chosen link, fall back to url_tap.
        if (openStr == string.Empty)
        {
            openStr = url_tap;
        }
        Application.OpenURL(openStr);
    }
}
