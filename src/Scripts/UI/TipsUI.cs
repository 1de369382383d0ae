using UnityEngine;
using UnityEngine.UI;

public class TipsUI : MonoBehaviour, IUIManager
{
	private Text titleText;
	private Text contextText;
	
	public void Init()
	{
		
		var planeNode = base.transform.Find("plane").transform;
		titleText = planeNode.Find("title").GetComponent<Text>();
		contextText = planeNode.Find("context").GetComponent<Text>();

		Hide();
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		transform.SetAsLastSibling();
	}
	
	public void Show(string title, string context)
	{
		if(title == string.Empty){
			title = LgManager.GetLgById(64);
		}
		titleText.text = title;
		contextText.text = context;
		this.Show();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void CloseClick()
	{
		this.Hide();
	}
}
