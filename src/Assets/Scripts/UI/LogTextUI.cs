/*
 * Shows one message line, white for normal logs and red otherwise, and hides it after 2.5 seconds
 * using a DOTween sequence. Before each new sequence starts, the previous one with the same id is
 * killed, so a new message always gets its full 2.5 seconds and an older timer cannot hide it
 * early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LogTextUI : MonoBehaviour,IUIManager
{
    private Text desText;
    

    public void Init()
    {
        desText = transform.Find("des").GetComponent<Text>();
        Hide();
    }

    public void Show(string des, LogType type)
    {
        desText.text = des;
        if (type == LogType.logType_normal)
        {
            desText.color =  GlobaleData.GetUIColor(UIColor.biaotibai);
        }
        else
        {
            desText.color = GlobaleData.GetUIColor(UIColor.hongse1);
        }
        
        Show();
        string id = "showId";
        DOTween.Kill(id);
        Sequence sequence = DOTween.Sequence();

        sequence.AppendInterval(2.5f);
        sequence.AppendCallback(delegate ()
        {
            Hide();
        });
        sequence.SetId(id);
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
