using UnityEngine;
using UnityEngine.UI;

public class ZiChanCell : MonoBehaviour
{
	public bool IsGet { get; set; }

	public int KeyIndex { get; set; }

	public string Title { get; set; }

	public MyClickCellDelegate onClickCallBack = null;

	public void UpdateInfo()
	{
		var getNode = base.transform.Find("get");
		getNode.gameObject.SetActive(IsGet);
		var textNode = base.transform.Find("Text").GetComponent<Text>();

		textNode.text = Title;
	}

    public void ClickEvent()
    {
        if(onClickCallBack!=null){
			onClickCallBack(this);
		}

		Debug.Log("click zhichancell");
    }
}
