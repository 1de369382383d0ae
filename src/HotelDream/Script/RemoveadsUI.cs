/*
 * A panel that shows the key string from ChengJiuM and offers two buttons: index 0 opens a fixed
 * store page, and any other index closes the panel. Each Show refreshes the key text and then
 * calls SaveCDK.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveadsUI : MonoBehaviour, IUIManager
{
    Text keyText;

    InputField inputfield;
    public void Init()
    {
        Transform plane = transform.Find("plane").transform;
        keyText = plane.Find("key").GetComponent<Text>();

        Transform inputNode = plane.Find("inputNode").transform;
        inputfield = inputNode.Find("InputField").GetComponent<InputField>();

        Transform btnnode = plane.Find("btnlist").transform;

        Hide();
    }

    void UdpateInfo()
    {
        string keystr = Game.GameDataManager.ChengJiuM.GetKeyStr();
        
        keyText.text = keystr;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();

        UdpateInfo();

        // Runs on every Show, after the key has been displayed.
        Game.GameDataManager.ChengJiuM.SaveCDK();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// nType is the button index from the UI. Only 0 opens the link, so any other value, not just
    /// 1, hides the panel.
    /// </summary>
    public void BtnClickEvent(int nType)
    {
        if(nType == 0)
        {
            Application.OpenURL("https://apps.apple.com/app/id1584898795");
        }
        else
        {
            Hide();
        }
    }
}
